/* Stand-in for the Windows user32 call that the module makes (HideCaret), built into
   libuser32.so for Mono. Mono's text boxes draw their own caret, so there is nothing to hide. */
long HideCaret(void *window)
{
    (void)window;
    return 1;
}
