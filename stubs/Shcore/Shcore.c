/* Stand-in for Windows' Shcore.dll: there is no DPI scaling to switch off here, so the call only succeeds (S_OK). */
int SetProcessDpiAwareness(int value)
{
    (void)value;
    return 0;
}
