/* Stand-in for Windows Installer (msi.dll), with only the member irdInstaller calls.
 * MsiGetUserInfo answers for the product's registration from the environment:
 * MSI_USERNAME, MSI_COMPANY and MSI_SERIAL. The strings are UTF-16, as the Unicode call writes them. */
#include <stdlib.h>
#include <stdint.h>

#define USERINFOSTATE_MOREDATA (-3)
#define USERINFOSTATE_ABSENT 0
#define USERINFOSTATE_PRESENT 1

/* Copies value into buf as UTF-16 with a terminating zero; len comes in as the capacity in
 * characters and goes out as the characters written (the whole length when it does not fit). */
static int copia(const char *value, uint16_t *buf, int32_t *len)
{
    int32_t n = 0, capacita = len ? *len : 0;
    if (!value) value = "";
    while (value[n]) n++;
    if (len) *len = n;
    if (!buf) return 1;
    if (n >= capacita) return 0;
    for (int32_t i = 0; i < n; i++) buf[i] = (unsigned char)value[i];
    buf[n] = 0;
    return 1;
}

int MsiGetUserInfo(const uint16_t *product, uint16_t *user, int32_t *userLen,
                   uint16_t *org, int32_t *orgLen, uint16_t *serial, int32_t *serialLen)
{
    const char *nome = getenv("MSI_USERNAME");
    if (!nome) return USERINFOSTATE_ABSENT;
    int ok = copia(nome, user, userLen);
    ok &= copia(getenv("MSI_COMPANY"), org, orgLen);
    ok &= copia(getenv("MSI_SERIAL"), serial, serialLen);
    return ok ? USERINFOSTATE_PRESENT : USERINFOSTATE_MOREDATA;
}
