/* Stands in for the Windows desktop (user32.dll): prints the wallpaper it is handed and reports success. */
#include <stdio.h>

int SystemParametersInfo(unsigned action, unsigned param, const char *value, unsigned flags)
{
    printf("SystemParametersInfo %u %s\n", action, value);
    fflush(stdout);
    return 1;
}
