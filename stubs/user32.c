/* Stand-in for the Windows user32.dll, with only the member MivaLor calls.
 * A plain desktop: there is no open menu to end. */

unsigned int EndMenu(void)
{
    return 1;
}
