/* Stand-in for the backlight call of the terminal's UxCore.dll, SetBrightnessEx: this machine's
 * screen is left alone; each brightness level the program sets is recorded in power.log. */
#include "zt_stub.h"

void SetBrightnessEx(uint8_t level, int32_t updateRegistry)
{
    zt_record("power", "SetBrightnessEx level=%u%s", level, updateRegistry ? " (saved)" : "");
}
