/* Stand-in for the Windows user32.dll, with only the members MivaLor calls.
 * A plain desktop: no key is ever held down and there is no open menu to end. */

short GetKeyState(int nVirtKey)
{
    return 0;
}

unsigned int EndMenu(void)
{
    return 1;
}
