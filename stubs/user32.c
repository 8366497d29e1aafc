/* Stand-in for Windows' user32.dll on Mono/Linux: only RegisterWindowMessage, which the plug-in's
   BusContextMenuProvider calls when it is created. Mono probes libuser32.so beside the plug-in first.
   Like Windows, it returns the same id for the same name (case ignored) and a new id from 0xC000 up. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_MESSAGE_ID 0xC000u
#define MAX_MESSAGES 4096

static char *s_names[MAX_MESSAGES];
static unsigned int s_count;

unsigned int RegisterWindowMessage(const char *name)
{
    unsigned int i;
    if (name == NULL || *name == '\0')
        return 0;
    for (i = 0; i < s_count; i++)
        if (strcasecmp(s_names[i], name) == 0)
            return FIRST_MESSAGE_ID + i;
    if (s_count == MAX_MESSAGES)
        return 0;
    s_names[s_count] = strdup(name);
    return FIRST_MESSAGE_ID + s_count++;
}

unsigned int RegisterWindowMessageA(const char *name)
{
    return RegisterWindowMessage(name);
}
