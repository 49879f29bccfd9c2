/* Stand-in for Windows Installer (msi.dll), with only the member irdInstaller calls.
 * MsiGetUserInfo answers for the product's registration from the environment:
 * MSI_USERNAME, MSI_COMPANY and MSI_SERIAL. The strings are UTF-16, as the Unicode call writes them,
 * decoded from the environment's UTF-8. */
#include <stdlib.h>
#include <stdint.h>

#define USERINFOSTATE_MOREDATA (-3)
#define USERINFOSTATE_ABSENT 0
#define USERINFOSTATE_PRESENT 1

/* Decodes UTF-8 into UTF-16 units (a pair for a character past U+FFFF), written to out unless it
 * is NULL; returns how many there are. */
static int32_t utf16(const unsigned char *s, uint16_t *out)
{
    int32_t n = 0;
    while (*s) {
        uint32_t c = *s++;
        int seguenti = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (seguenti) c &= 0x3F >> seguenti;
        while (seguenti-- && (*s & 0xC0) == 0x80) c = (c << 6) | (*s++ & 0x3F);
        if (c >= 0x10000) {
            if (out) { out[n] = 0xD800 + ((c - 0x10000) >> 10); out[n + 1] = 0xDC00 + (c & 0x3FF); }
            n += 2;
        } else {
            if (out) out[n] = (uint16_t)c;
            n++;
        }
    }
    return n;
}

/* Copies value into buf as UTF-16 with a terminating zero; len comes in as the capacity in
 * characters and goes out as the characters written (the whole length when it does not fit). */
static int copia(const char *value, uint16_t *buf, int32_t *len)
{
    int32_t n, capacita = len ? *len : 0;
    if (!value) value = "";
    n = utf16((const unsigned char *)value, NULL);
    if (len) *len = n;
    if (!buf) return 1;
    if (n >= capacita) return 0;
    utf16((const unsigned char *)value, buf);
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
