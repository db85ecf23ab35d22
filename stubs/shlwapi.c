/* Stand-in for StrCmpLogicalW from the Windows shell library shlwapi.dll, which does not exist
 * here. MainForm2.cs and MainForm2.ComparersAndEntry.cs import it with DllImport("shlwapi.dll",
 * CharSet = Unicode, ExactSpelling = true); Mono looks for libshlwapi.so beside App.exe and passes
 * the strings as NUL-terminated UTF-16.
 * Natural order: runs of digits compare by numeric value ("img2" < "img10"), other characters
 * compare without regard to case. Returns <0, 0 or >0.
 * Build: gcc -shared -fPIC -o libshlwapi.so stubs/shlwapi.c
 */
#include <stdint.h>

static int is_digit(uint16_t c)
{
	return c >= '0' && c <= '9';
}

static uint16_t fold(uint16_t c)
{
	if (c >= 'A' && c <= 'Z')
		return c + ('a' - 'A');
	return c;
}

int StrCmpLogicalW(const uint16_t *a, const uint16_t *b)
{
	/* A null string (Mono passes NULL for a null reference) sorts first. */
	if (!a || !b)
		return a ? 1 : (b ? -1 : 0);
	while (*a && *b) {
		if (is_digit(*a) && is_digit(*b)) {
			const uint16_t *da, *db;
			int la, lb;
			/* Leading zeros carry no value; the longer run of significant digits is larger,
			 * and runs of equal length compare digit by digit. */
			while (*a == '0')
				a++;
			while (*b == '0')
				b++;
			for (da = a; is_digit(*da); da++)
				;
			for (db = b; is_digit(*db); db++)
				;
			la = (int)(da - a);
			lb = (int)(db - b);
			if (la != lb)
				return la < lb ? -1 : 1;
			for (; a < da; a++, b++)
				if (*a != *b)
					return *a < *b ? -1 : 1;
			continue;
		}
		if (fold(*a) != fold(*b))
			return fold(*a) < fold(*b) ? -1 : 1;
		a++;
		b++;
	}
	if (*a)
		return 1;
	if (*b)
		return -1;
	return 0;
}
