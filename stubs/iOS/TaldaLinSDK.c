/* Stand-in for the device-side iOS SDK that Unity's iOS player links into the app; it is not the
   SDK. example/ builds it as lib__Internal.so, which .NET loads for DllImport("__Internal"). */
#include <stdio.h>

void SceneAwake(void)
{
    printf("iOS SDK stand-in: SceneAwake called\n");
    fflush(stdout);
}
