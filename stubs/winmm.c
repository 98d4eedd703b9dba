/*
 * Stand-in for winmm.dll, the Windows sound library, which this machine lacks. It plays nothing:
 * AudioPlayer's PlaySound call prints one line naming the file it was asked to play and whether
 * that file exists. Built as libwinmm.so beside AODD.exe, where Mono finds it for "winmm.dll":
 *   gcc -shared -fPIC -o src/bin/Debug/net48/libwinmm.so stubs/winmm.c
 */
#include <stdio.h>
#include <unistd.h>

long PlaySound(const char *file, void *module, int flags)
{
    int exists = file != NULL && access(file, F_OK) == 0;
    printf("PlaySound: %s (%s)\n", file != NULL ? file : "(null)", exists ? "exists" : "missing");
    fflush(stdout);
    return exists ? 1 : 0;
}
