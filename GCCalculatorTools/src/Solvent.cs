namespace GC_Calculator_Tools
{
    /// <summary>
    /// A solvent of the solvent table: A (J/mol) and B are the constants of
    /// log10 P[mmHg] = B - 0.05223 A / T[K]; molar mass in g/mol, density in g/mL.
    /// </summary>
    public class Solvent
    {
        public string Name { get; private set; }
        public double A_constant { get; private set; }
        public double B_constant { get; private set; }
        public double MolWeight { get; private set; }
        public double Density { get; private set; }

        public Solvent(string name, double a, double b, double molweight, double density)
        {
            Name = name;
            A_constant = a;
            B_constant = b;
            MolWeight = molweight;
            Density = density;
        }
    }
}
