/* Stand-in for the two User32.DLL calls of the control panel (040 MainUI.cs), which grays the window menu's Close
 * item while it disconnects before closing. Mono's X11 forms have no such menu, so they do nothing here. Built as
 * User32.DLL beside the panel's assembly, where Mono looks for that library first. */
void *GetSystemMenu(void *hWnd, int bRevert)
{
    return 0;
}

int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
    return -1;
}
