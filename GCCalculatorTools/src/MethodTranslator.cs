/*
 * Holds the state of one column (dimensions, film, temperature, pressures, flow, velocities,
 * holdup and gas) and solves the dependent quantities through FlowEngine. Each property setter
 * records which quantity changed in LastChange; Recalculate then picks the quantities to hold
 * fixed and the ones to solve from that record, and raises ModelChanged. ControlCombo pairs an
 * input control with a TrackBar and keeps the two in step without feedback loops. ModelUI groups
 * those pairs and forwards their Validated events, with the change type, to a caller-supplied
 * callback. ConnectModel wires gas, outlet-pressure and temperature-grid events to the model, and
 * DisconnectModel removes the same delegate instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
	public partial class MethodTranslator : UserControl
	{
		/// <summary>
		/// Setters only store a value and note its kind in LastChange; nothing is derived until
		/// Recalculate is called.
		/// </summary>
		[Serializable]
		public class Model
		{
			/// <summary>
			/// Raised at the end of every Recalculate that does not throw, including the cases that
			/// recompute nothing.
			/// </summary>
			public event EventHandler ModelChanged;

			/// <summary>
			/// Phase, VelocityOut, SplitRatio and SplitFlow are never assigned by any setter here.
			/// PhaseRatio's setter records Dimensions instead, and Phase only arrives through the
			/// change type that ModelUI passes to its callback.
			/// </summary>
			internal enum ChangeType { None, Dimensions, Phase, Pin, Pout, VelocityAvg, VelocityOut, Flow, Temperature, Gas, Holdup, SplitRatio, SplitFlow }

			public string Tag { get; set; }
			/// <summary>
			/// The column temperature and the program's initial value are kept equal from both
			/// sides: this setter copies InitialValue into column.T, and the Temperature setter
			/// copies the other way.
			/// </summary>
			private RampProgram _temperatureProgram = new RampProgram();
			public RampProgram TemperatureProgram
			{
				get { return _temperatureProgram; }
				set
				{
					_temperatureProgram = value; column.T = _temperatureProgram.InitialValue;
					LastChange = ChangeType.Temperature;
				}
			}

			/// <summary>
			/// Holds only the most recent change. If two properties are set before Recalculate,
			/// only the last one decides what is solved; for example, setting Flow and then Length
			/// takes the Dimensions path, which does not hold Flow unless FlowIsPrecalculated is
			/// set.
			/// </summary>
			internal ChangeType LastChange;
			public double TotalRunTime
			{
				get
				{
					// With no program, the run time is 0 rather than a failure.
					if (TemperatureProgram == null)
					{
						return 0;
					}
					return TemperatureProgram.TotalRampTime();
				}
			}

			private bool _PhaseRatioLocked;
			public bool PhaseRatioLocked
			{
				get
				{
					return _PhaseRatioLocked;
				}
				set
				{
					_PhaseRatioLocked = value;
				}
			}
			// dimensions
			public double Length
			{
				get { return column.L; }
				set
				{
					column.L = value;
					LastChange = ChangeType.Dimensions;
				}
			}

			public double Diameter
			{
				get { return column.D; }
				set
				{
					column.D = value;
					LastChange = ChangeType.Dimensions;
				}
			}

			public double FilmThickness
			{
				get { return column.t; }
				set
				{
					column.t = value;
					LastChange = ChangeType.Dimensions;
				}
			}

			private double _PhaseRatio;

			/// <summary>
			/// The getter recomputes from the column on every read and caches the result in
			/// _PhaseRatio. The setter keeps the ratio by solving for film thickness at the current
			/// diameter, so Diameter must already hold its final value.
			/// </summary>
			public double PhaseRatio
			{
				get 
				{
					_PhaseRatio = FlowEngine.Phase_Ratio(Column);
					return _PhaseRatio;
				}
				set
				{
					column.t = FlowEngine.FilmGivenPhase_Ratio(column.D, value);
					LastChange = ChangeType.Dimensions;
				}
			}

			//temperature
			public double Temperature
			{
				get { return column.T; }
				set
				{
					// Also moves the program's starting point, so the temperature program and the
					// column stay in agreement.
					column.T = value;
					TemperatureProgram.InitialValue = value;
					LastChange = ChangeType.Temperature;
				}
			}

			//pressure
			private double _pin;

			public double InletPressure
			{
				get { return _pin; }
				set
				{
					_pin = value;
					LastChange = ChangeType.Pin;
				}
			}

			private double _flow;

			public double Flow
			{
				get { return _flow; }
				set
				{
					_flow = value;
					LastChange = ChangeType.Flow;
				}
			}

			private double _velocityAvg;

			public double VelocityAvg
			{
				get { return _velocityAvg; }
				set
				{
					_velocityAvg = value;
					LastChange = ChangeType.VelocityAvg;
				}
			}

			private double _pout;

			/// <summary>
			/// _pout is the gauge value. The absolute view below adds FlowEngine.PNTP on read and
			/// subtracts it on write.
			/// </summary>
			public double OutletPressureGauge
			{
				get { return _pout; }
				set
				{
					_pout = value;
					LastChange = ChangeType.Pout;
				}
			}

			public double OutletPressureAbs
			{
				get { return _pout + FlowEngine.PNTP; }
				set
				{
					// Example: setting the absolute value to 0 stores _pout = -PNTP, so
					// OutletPressureGauge then reads -PNTP and OutletPressureAbs reads 0.
					_pout = value - FlowEngine.PNTP;
					LastChange = ChangeType.Pout;
				}
			}

			private double _velocityOut;

			public double VelocityOut
			{
				get { return _velocityOut; }
				set
				{
					_velocityOut = value;
					LastChange = ChangeType.VelocityOut;
				}
			}

			private double _holdup;
			public double Holdup
			{
				get { return _holdup; }
				set
				{
					_holdup = value;
					LastChange = ChangeType.Holdup;
				}
			}

			// gas
			public GasType Gas
			{
				get { return column.gas; }
				set
				{
					column.gas = value;
					LastChange = ChangeType.Gas;
				}
			}

			// NON-COLUMN VARIABLES (i.e. exist in the splitter, not in the column)
			// exposed
			private double _splitVentRatio;

			/// <summary>
			/// These two splitter values do not touch LastChange, so changing them alone never
			/// triggers a recomputation.
			/// </summary>
			public double SplitVentRatio
			{
				get { return _splitVentRatio; }
				set { _splitVentRatio = value; }
			}

			private double _splitVentFlow;

			public double SplitVentFlow
			{
				get { return _splitVentFlow; }
				set { _splitVentFlow = value; }
			}

			//unexposed
			private FlowEngine.COPP column;

			/// <summary>
			/// Exposes the column record that FlowEngine works on, for example in PhaseRatio's
			/// getter.
			/// </summary>
			public FlowEngine.COPP Column { get { return column; } }

			/// <summary>
			/// When true, a change to dimensions, pressure or gas keeps Flow and solves
			/// InletPressure from it. When false, it keeps InletPressure and solves Flow.
			/// </summary>
			public bool FlowIsPrecalculated { get; set; }

			public Model()
			{
			}

			public double CalculateNominalCapacity(FlowEngine.COPP copp)
			{
				// Evaluates sqrt(L) * (t / 1e6) * (D / 1e6)^1.5. Example: L = 30, t = 0.25, D =
				// 250 gives 5.477 * 2.5e-7 * 3.953e-6 ≈ 5.41e-12.
				return Math.Sqrt(copp.L) * copp.t / 1000000 * Math.Pow(copp.D / 1000000, 1.5);
			}

			public void Recalculate()
			{
				// In every branch, InletPressure is settled before the velocities are computed,
				// because both velocity calls read it. Holdup is computed last from the new
				// average velocity.
				switch (LastChange)
				{
					case ChangeType.Dimensions:
					case ChangeType.Phase:
					case ChangeType.Pin:
					case ChangeType.Pout:
						// The Dimensions, Phase, Pin and Pout cases share this path. A new inlet
						// or outlet pressure with FlowIsPrecalculated set is answered by solving
						// _pin from Flow, so the value just typed into InletPressure is replaced.
						if (FlowIsPrecalculated)
						{
							_pin = FlowEngine.ColumnPressure(Flow, _pout, column);
						}
						else
						{
							_flow = FlowEngine.ColumnFlow(InletPressure, _pout, column);
						}
						_velocityAvg = FlowEngine.ColumnVelocity(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						_holdup = FlowEngine.HoldupTime(VelocityAvg, column.L);
						break;
					case ChangeType.VelocityAvg:
						// Solves the inlet pressure that gives the requested average velocity,
						// then derives flow and outlet velocity from that pressure.
						_pin = FlowEngine.PressureFromVelocity(VelocityAvg, _pout, column.T, column.L, column.D, column.t, column.gas);
						_flow = FlowEngine.ColumnFlow(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						_holdup = FlowEngine.HoldupTime(VelocityAvg, column.L);
						break;
					case ChangeType.Flow:
						_pin = FlowEngine.ColumnPressure(Flow, _pout, column);
						_velocityAvg = FlowEngine.ColumnVelocity(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						_holdup = FlowEngine.HoldupTime(VelocityAvg, column.L);
						break;
					case ChangeType.Temperature:
						// Holds the inlet pressure at the new temperature and lets flow and the
						// velocities follow.
						_flow = FlowEngine.ColumnFlow(InletPressure, _pout, column);
						_velocityAvg = FlowEngine.ColumnVelocity(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						_holdup = FlowEngine.HoldupTime(VelocityAvg, column.L);
						break;
					case ChangeType.Gas:
						// The gas branch follows the same rule as the dimension branch: it holds
						// either flow or inlet pressure, depending on FlowIsPrecalculated.
						if (FlowIsPrecalculated)
						{
							_pin = FlowEngine.ColumnPressure(Flow, _pout, column);
						}
						else
						{
							_flow = FlowEngine.ColumnFlow(InletPressure, _pout, column);
						}
						_velocityAvg = FlowEngine.ColumnVelocity(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						_holdup = FlowEngine.HoldupTime(VelocityAvg, column.L);
						break;
					case ChangeType.Holdup:
						double[] nothing, alsoNothing;
						// Solves flow from the requested holdup with a single-column array; the
						// two out arrays are discarded. Inlet pressure is then solved from that
						// flow, and Holdup itself is left as the user entered it.
						_flow = FlowEngine.CompoundColumnHoldup(Holdup, _pout, column.gas, new FlowEngine.COPP[] {column}, out nothing, out alsoNothing);
						_pin = FlowEngine.ColumnPressure(Flow, _pout, column);
						_velocityAvg = FlowEngine.ColumnVelocity(InletPressure, _pout, column);
						_velocityOut = FlowEngine.OutletVelocity(InletPressure, _pout, column);
						break;
					default:
						throw new ArgumentOutOfRangeException();
					// These kinds fall through to raising ModelChanged with no values recomputed.
					case ChangeType.None:
						break;
					case ChangeType.VelocityOut:
						break;
					case ChangeType.SplitRatio:
						break;
					case ChangeType.SplitFlow:
						break;
				}
				if (ModelChanged != null)
				{
					ModelChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Couples an input control with its TrackBar. Each conversion between the two is supplied
		/// by the caller as a delegate, and the pair's Validated, mouse and click events are
		/// re-raised with the ControlCombo itself as sender.
		/// </summary>
		internal class ControlCombo
		{
			public Control box;
			public TrackBar bar;

			/// <summary>
			/// While false, bar movements do not write back into the box. This is needed because
			/// setting a TrackBar's Value in code also raises ValueChanged, which would otherwise
			/// start a box-to-bar-to-box loop.
			/// </summary>
			private bool BarCausesChange = true;

			private readonly Action<Control, TrackBar> tbarToQPRange;
			private readonly Action<Control, TrackBar> qpRangeToTrackBar;


			public ControlCombo(Control box, TrackBar bar, Action<Control, TrackBar> tbarToQPRange, Action<Control, TrackBar> qpRangeToBar)
			{
				this.box = box;
				this.bar = bar;
				this.tbarToQPRange = tbarToQPRange;
				this.qpRangeToTrackBar = qpRangeToBar;

				// Only the box's Validated event is forwarded as Validated. Bar movements update
				// the box text through tbarToQPRange and do not raise Validated by themselves.
				this.box.Validated += OnBoxValidated;
				this.bar.ValueChanged += OnBarValueChanged;
				this.bar.MouseEnter += OnMouseEnter;
				this.box.MouseEnter += OnMouseEnter;
				this.bar.MouseLeave += OnMouseLeave;
				this.box.MouseLeave += OnMouseLeave;
				this.bar.Click += OnClick;
				this.box.Click += OnClick;
			}

			#region EVENTS
			public event EventHandler Validated;
			public event EventHandler MouseEnter;
			public event EventHandler MouseLeave;
			public event EventHandler Click;
			#endregion

			#region UI LOGIC
			private void OnMouseLeave(object sender, EventArgs e)
			{
				if (MouseLeave != null)
				{
					MouseLeave(this, EventArgs.Empty);
				}
			}

			private void OnClick(object sender, EventArgs e)
			{
				if (Click != null)
				{
					Click(this, EventArgs.Empty);
				}
			}

			private void OnMouseEnter(object sender, EventArgs e)
			{
				if (MouseEnter != null)
				{
					MouseEnter(this, EventArgs.Empty);
				}
			}

			private void OnBarValueChanged(object sender, EventArgs e)
			{
				if (BarCausesChange)
				{
					tbarToQPRange(this.box, this.bar);
				}
			}

			private void OnBoxValidated(object sender, EventArgs e)
			{
				// The flag is cleared during the handlers so that any bar update they trigger does
				// not write back over the box. It is set back to true even when there are no
				// subscribers.
				BarCausesChange = false;
				if (Validated != null)
				{
					Validated(this, EventArgs.Empty);
				}
				BarCausesChange = true;
			}

			public void Rejigger()
			{
				// Pushes the box value onto the bar with write-back suppressed, so the box keeps
				// its exact text instead of the bar's rounded position.
				BarCausesChange = false;
				qpRangeToTrackBar(this.box, this.bar);
				BarCausesChange = true;
			}

			/// <summary>
			/// Runs the same action on both halves, for example to enable or hide the pair
			/// together.
			/// </summary>
			public void Apply(Action<Control> ctrlAction)
			{
				ctrlAction(box);
				ctrlAction(bar);
			}
			#endregion

			public void RemoveValidatedEventHandlers()
			{
				foreach (EventHandler del in Validated.GetInvocationList())
				{
					Validated -= del;
				}
			}
		}

		internal partial class ModelUI
		{
			/// <summary>
			/// Only TextBox instances get the ReadOnly change; other control types are silently
			/// left as they are.
			/// </summary>
			private readonly Action<Control, bool> ApplyReadOnly = delegate(Control control, bool val)
			{
				TextBox textBox = control as TextBox;
				if (textBox != null)
				{
					textBox.ReadOnly = val;
				}
			};

			public ControlCombo ctrlLength;
			public ControlCombo ctrlDiam;
			public ControlCombo ctrlFT;
			
			public ControlCombo ctrlPhase;

			public ControlCombo ctrlPin;
			public ControlCombo ctrlFlow;
			public ControlCombo ctrlVelocityAvg;

			public ControlCombo ctrlPout;
			public ControlCombo ctrlVelocityOut;
			public ControlCombo ctrlHoldup;
			
			public Control ctrlSpeedGain;
			public Control ctrlTotalRunTime;

			public double dColumnCapacity;

			public event EventHandler GasChanged;
			private ComboBox _ctrlGas;

			private DataGridView _dgvTemperatureProgram;

			private EventHandler _uiOnGasChanged;

			public event EventHandler PoutFixedChanged;
			private ComboBox _ctrlPoutFixed;

			private EventHandler _uiOnPoutFixedChanged;

			public event EventHandler ReenableUI;

			private DataGridViewCellEventHandler _dgvTemperatureProgramOnCellEndEdit;
			private CancelEventHandler _poutValidation;
			private Action<object, Model, ModelUI, Model.ChangeType> _validateMe;

			private Model _connectedModel;
			/// <summary>
			/// Pre-seeded keys mean DisconnectModel's lookups never throw KeyNotFoundException,
			/// even before ConnectModel has run, and removing a null handler is a no-op.
			/// </summary>
			[NonSerialized]
			private Dictionary<string, EventHandler> _eventHandlers;

			public DataGridView dgvTemperatureProgram
			{
				get { return _dgvTemperatureProgram; }
				set { _dgvTemperatureProgram = value; }
			}
			public ComboBox ctrlGas
			{
				get { return _ctrlGas; }
				// Every assignment adds another SelectedIndexChanged subscription to the new
				// combo, so this and the ctrlPoutFixed setter should be set once.
				set
				{
					_ctrlGas = value;
					_ctrlGas.SelectedIndexChanged += OnGasChanged;
				}
			}

			public ComboBox ctrlPoutFixed
			{
				get { return _ctrlPoutFixed; }
				set
				{
					_ctrlPoutFixed = value; _ctrlPoutFixed.SelectedIndexChanged += OnPoutFixedChanged;
				}
			}

			private void OnPoutFixedChanged(object sender, EventArgs e)
			{
				if (PoutFixedChanged != null)
				{
					PoutFixedChanged(this, EventArgs.Empty);
				}
			}

			public ModelUI()
			{
				_eventHandlers = new Dictionary<string, EventHandler>();
				_eventHandlers.Add("length", null);
				_eventHandlers.Add("diam", null);
				_eventHandlers.Add("ft", null);
				_eventHandlers.Add("phase", null);
				_eventHandlers.Add("pin", null);
				_eventHandlers.Add("flow", null);
				_eventHandlers.Add("pout", null);
				_eventHandlers.Add("holdup", null);
				_eventHandlers.Add("avgv", null);
				_eventHandlers.Add("outv", null);
			}

			private void OnGasChanged(object sender, EventArgs args)
			{
				if (GasChanged != null)
				{
					GasChanged(this, EventArgs.Empty);
				}
			}

			/// <summary>
			/// Call after the model values have been written into the boxes, so that every bar
			/// matches its box without raising changes.
			/// </summary>
			public void RejiggerAll()
			{
				ctrlLength.Rejigger();
				ctrlDiam.Rejigger();
				ctrlFT.Rejigger();
				ctrlPhase.Rejigger();
				ctrlPin.Rejigger();
				ctrlFlow.Rejigger();
				ctrlVelocityAvg.Rejigger();
				ctrlPout.Rejigger();
				ctrlVelocityOut.Rejigger();
				ctrlHoldup.Rejigger();
			}

			public void LockPneumatics()
			{
				ChangePneumatics(delegate(ControlCombo cc)
				{
					cc.bar.Enabled = false;
					ApplyReadOnly(cc.box, true);
				});
			}

			public void UnlockPneumatics()
			{
				ChangePneumatics(delegate(ControlCombo cc)
				{
					cc.bar.Enabled = true;
					ApplyReadOnly(cc.box, false);
				});
			}

			/// <summary>
			/// Covers inlet pressure, flow, average velocity and holdup. Outlet pressure and outlet
			/// velocity are not affected by the lock or unlock calls.
			/// </summary>
			public void ChangePneumatics(Action<ControlCombo> modify)
			{
				modify(ctrlPin);
				modify(ctrlFlow);
				modify(ctrlVelocityAvg);
				modify(ctrlHoldup);
			}

			public void LockPhaseGroup()
			{
				ChangePhaseGroup(delegate(ControlCombo cc)
				{
					cc.bar.Enabled = false;
					ApplyReadOnly(cc.box, true);
				});
			}

			public void UnlockPhaseGroup()
			{
				ChangePhaseGroup(delegate(ControlCombo cc)
				{
					cc.bar.Enabled = true;
					ApplyReadOnly(cc.box, false);
				});
			}

			public void ChangePhaseGroup(Action<ControlCombo> modify)
			{
				modify(ctrlFT);
				modify(ctrlPhase);
			}

			#region pAgilentCODE
			/// <summary>
			/// All ControlCombos, ctrlGas, ctrlPoutFixed, ctrlSpeedGain and dgvTemperatureProgram
			/// must be assigned before this runs, since it dereferences them. The handlers it
			/// creates are kept in fields so that DisconnectModel can remove the same instances;
			/// connecting again without disconnecting first replaces those fields and leaves the
			/// earlier handlers attached.
			/// </summary>
			internal void ConnectModel(Model model, Action<object, Model, ModelUI, Model.ChangeType> validateMe, Func<Control, double> getRawValue)
			{
				// store a reference to the model
				_connectedModel = model;
				// connect events
				// ui events
				_uiOnGasChanged = delegate(object sender, EventArgs args)
				{
					GasType gasType = (GasType)ctrlGas.SelectedItem;
					model.Gas = gasType; model.Recalculate();
				};
				GasChanged += _uiOnGasChanged;
				
				_validateMe = validateMe;
				// The edit handler rebuilds the whole ramp program from the grid, so one changed
				// cell replaces TemperatureProgram. Through that setter, this also resets the
				// column temperature to the program's initial value.
				_dgvTemperatureProgramOnCellEndEdit = delegate(object sender, DataGridViewCellEventArgs args)
				{
					object cellValue = dgvTemperatureProgram[args.ColumnIndex, args.RowIndex].Value;
					if (cellValue != null && cellValue.GetType() == typeof(string))
					{
						dgvTemperatureProgram[args.ColumnIndex, args.RowIndex].Value = Convert.ToDouble(cellValue);
					}

					model.TemperatureProgram = RampProgramFromDGV(dgvTemperatureProgram);
					model.Recalculate();
				};
				dgvTemperatureProgram.CellEndEdit += _dgvTemperatureProgramOnCellEndEdit;

				// Every box routes to the same callback and differs only in the change type
				// passed, which the callback can use to set the matching model property and
				// recalculate.
				_eventHandlers["length"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Dimensions); };
				_eventHandlers["diam"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Dimensions); };
				_eventHandlers["ft"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Dimensions); };
				_eventHandlers["phase"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Phase); };
				_eventHandlers["pin"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Pin); };
				_eventHandlers["flow"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Flow); };
				// After validating, this selects the third item of the fixed-outlet combo. If that
				// changes the selection, SelectedIndexChanged runs the PoutFixedChanged chain,
				// which reassigns OutletPressureAbs and recalculates again.
				_eventHandlers["pout"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Pout); _ctrlPoutFixed.SelectedIndex = 2; };
				_eventHandlers["holdup"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.Holdup); };
				_eventHandlers["avgv"]
					= delegate(object sender, EventArgs args) { _validateMe(sender, model, this, Model.ChangeType.VelocityAvg); };
					
				ctrlLength.Validated += _eventHandlers["length"];
				ctrlDiam.Validated += _eventHandlers["diam"];
				ctrlFT.Validated += _eventHandlers["ft"];
				ctrlPhase.Validated += _eventHandlers["phase"];
				ctrlPin.Validated += _eventHandlers["pin"];
				ctrlFlow.Validated += _eventHandlers["flow"];
				ctrlPout.Validated += _eventHandlers["pout"];
				ctrlHoldup.Validated += _eventHandlers["holdup"];
				ctrlVelocityAvg.Validated += _eventHandlers["avgv"];

				// validation of outlet pressure box
				_poutValidation = delegate(object sender, CancelEventArgs args)
				{
					// On Validating, the combo's text is rewritten to match a fixed choice: "0"
					// for Vacuum, or PNTP formatted as a pressure for One. Other leaves the typed
					// text alone, and no selection leaves everything unchanged.
					ComboBox cb = (ComboBox) sender;
					PoutFixedComboBoxItem pfcbi = (PoutFixedComboBoxItem) cb.SelectedItem;
					if (pfcbi == null)
					{
						return;
					}
					switch (pfcbi.Item)
					{
						case PoutFixedType.Vacuum:
							cb.Text = "0";
							break;
						case PoutFixedType.One:
							cb.Text = Units.RawToFormat(FlowEngine.PNTP, UnitsTypes.Pressure, true);
							break;
						default:
							throw new ArgumentOutOfRangeException();
						case PoutFixedType.Other:
							break;
					}
				};

				ctrlPoutFixed.Validating += _poutValidation;

				_uiOnPoutFixedChanged = delegate(object sender, EventArgs args)
				{
					// Maps the fixed-outlet choice onto the model's absolute outlet pressure.
					// Other reads the raw value from the outlet-pressure box, then the model
					// recalculates.
					PoutFixedComboBoxItem pfcbi = (PoutFixedComboBoxItem) ctrlPoutFixed.SelectedItem;
					if (pfcbi == null)
					{
						return;
					}
					switch (pfcbi.Item)
					{
						case PoutFixedType.Vacuum:
							model.OutletPressureAbs = 0;
							break;
						case PoutFixedType.One:
							model.OutletPressureAbs = FlowEngine.PNTP;
							break;
						case PoutFixedType.Other:
							model.OutletPressureAbs = getRawValue(ctrlPout.box);
							break;
					}
					model.Recalculate();
				};
				PoutFixedChanged += _uiOnPoutFixedChanged;
				
				// Also attaches the key and mouse handlers; DisconnectModel removes the key
				// handlers but not the mouse ones.
				WireUpUITweaks();
			}
			#endregion


			#region UI TWEAKS
			internal void WireUpUITweaks()
			{
				ctrlLength.box.KeyPress += OnTextBoxKeyPress;
				ctrlDiam.box.KeyPress += OnTextBoxKeyPress;
				ctrlFT.box.KeyPress += OnTextBoxKeyPress;
				ctrlPhase.box.KeyPress += OnTextBoxKeyPress;
				ctrlPin.box.KeyPress += OnTextBoxKeyPress;
				ctrlFlow.box.KeyPress += OnTextBoxKeyPress;
				ctrlPout.box.KeyPress += OnTextBoxKeyPress;
				ctrlHoldup.box.KeyPress += OnTextBoxKeyPress;
				ctrlVelocityAvg.box.KeyPress += OnTextBoxKeyPress;
				ctrlSpeedGain.KeyPress += OnTextBoxKeyPress;
				// ctrlVelocityOut takes part in the mouse handling even though it has no Validated
				// or KeyPress handler.
				foreach (ControlCombo cc in new[] { ctrlLength, ctrlDiam, ctrlFT, ctrlPhase, ctrlPin, ctrlFlow, ctrlPout, ctrlHoldup, ctrlVelocityAvg, ctrlVelocityOut })
				{
					cc.MouseEnter += OnCcMouseEnter;
					cc.MouseLeave += OnCcMouseLeave;
					cc.Click += OnCcClick;
				}

				//pout value range
				const double max = 146.96;
				// The bar works in whole steps of Units.MicroBarToPsi. SmallChange and
				// TickFrequency are half of LargeChange's step, rounded to an integer.
				ctrlPout.bar.Maximum = (int)(max / Units.MicroBarToPsi);
				ctrlPout.bar.SmallChange = (int)Math.Round((14.696 / Units.MicroBarToPsi) / 2);
				ctrlPout.bar.LargeChange = (int)Math.Round((14.696 / Units.MicroBarToPsi));
				ctrlPout.bar.TickFrequency = (int)Math.Round((14.696 / Units.MicroBarToPsi) / 2);
				
				// Only the box of the outlet-velocity pair stays visible; its bar is hidden.
				ctrlVelocityOut.bar.Visible = false;
			}

			/// <summary>
			/// Enter moves focus to the gas combo and back. The box therefore loses focus and runs
			/// its Validating and Validated events, which commits the typed value without the user
			/// tabbing away.
			/// </summary>
			void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
			{
				if(e.KeyChar == '\r')
				{
					_ctrlGas.Focus();
					((Control) sender).Focus();
				}
			}

			/// <summary>
			/// The disabled combo that a mouse-over has enabled for now, or null. Only one combo is
			/// tracked at a time.
			/// </summary>
			private ControlCombo temporaryEnableCtrl = null;

			#region temporarily enable a disabled ctrl-combo under the mouse
			/// <summary>
			/// Leaving a combo that was enabled only for hovering disables it again. A click before
			/// leaving clears temporaryEnableCtrl, so the combo then stays enabled.
			/// </summary>
			private void OnCcMouseLeave(object sender, EventArgs e)
			{
				ControlCombo cc = sender as ControlCombo;
				if (cc == null)
					return;
				if (temporaryEnableCtrl != null && (cc == temporaryEnableCtrl))
					if (temporaryEnableCtrl.box.Enabled)
					{
						//no longer pointing at it? then disable it
						//also, this takes care of the case where we want it enabled so they can edit it, then move on
						//the click event will ignore this ctrl combo
						temporaryEnableCtrl.box.Enabled = false;
						temporaryEnableCtrl.bar.Enabled = false;
						temporaryEnableCtrl = null;
					}
			}

			/// <summary>
			/// Clicking the hovered combo keeps it enabled and raises ReenableUI, passing the
			/// ControlCombo as sender.
			/// </summary>
			private void OnCcClick(object sender, EventArgs e)
			{
				ControlCombo cc = sender as ControlCombo;
				if (cc == null)
					return;
				if (temporaryEnableCtrl != null && (cc == temporaryEnableCtrl))
				{
					temporaryEnableCtrl = null;
					if (ReenableUI != null)
						ReenableUI(sender, EventArgs.Empty);
				}
			}

			private void OnCcMouseEnter(object sender, EventArgs e)
			{
				//if the control is not enabled, then enable it
				//remember for later
				ControlCombo cc = sender as ControlCombo;
				if (cc == null)
					return;
				// Only a combo whose box is disabled is tracked, so hovering over normally enabled
				// controls changes nothing.
				if (!cc.box.Enabled)
				{
					temporaryEnableCtrl = cc;
					temporaryEnableCtrl.box.Enabled = true;
					temporaryEnableCtrl.bar.Enabled = true;
				}
			}  
			#endregion
			#endregion

			/// <summary>
			/// Removes the Validated, grid, validating, key and gas/outlet-pressure handlers by the
			/// instances stored in ConnectModel, so it must run against the same ModelUI that was
			/// connected.
			/// </summary>
			internal void DisconnectModel(Model m)
			{
				ctrlLength.Validated -= _eventHandlers["length"];
				ctrlDiam.Validated -= _eventHandlers["diam"];
				ctrlFT.Validated -= _eventHandlers["ft"];
				ctrlPhase.Validated -= _eventHandlers["phase"];
				ctrlPin.Validated -= _eventHandlers["pin"];
				ctrlFlow.Validated -= _eventHandlers["flow"];
				ctrlPout.Validated -= _eventHandlers["pout"];
				ctrlHoldup.Validated -= _eventHandlers["holdup"];
				ctrlVelocityAvg.Validated -= _eventHandlers["avgv"];

				// Removes the same delegate instances that ConnectModel added, and the key
				// handlers that its WireUpUITweaks call added.
				dgvTemperatureProgram.CellEndEdit -= _dgvTemperatureProgramOnCellEndEdit;
				ctrlPoutFixed.Validating -= _poutValidation;
				// This list matches the boxes given KeyPress in WireUpUITweaks, including
				// ctrlSpeedGain.
				foreach (Control box in new Control[] { ctrlLength.box, ctrlDiam.box, ctrlFT.box, ctrlPhase.box, ctrlPin.box, ctrlFlow.box, ctrlPout.box, ctrlHoldup.box, ctrlVelocityAvg.box, ctrlSpeedGain })
					box.KeyPress -= OnTextBoxKeyPress;
				GasChanged -= _uiOnGasChanged;

				PoutFixedChanged -= _uiOnPoutFixedChanged;
			}

			public string FormattedText
			{
				get { return ToFormattedText(this); }
			}

			/// <summary>
			/// FormattedComparison fills lineComparisons; this wrapper only passes its string
			/// result back through formattedComparison.
			/// </summary>
			public void Compare(ModelUI compareToThis, Mode mode, out string formattedComparison, out bool[] lineComparisons)
			{
				formattedComparison = FormattedComparison(compareToThis, mode, out lineComparisons);
			}
		}
	}
}
