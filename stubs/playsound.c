/*
 * Stand-in for the Windows PlaySound call of winmm.dll and coredll.dll (handheld Windows); no
 * sound device is driven. PlaySound.targets builds it as winmm.dll.so and coredll.dll.so. It
 * checks that the named file is a RIFF WAVE file, writes one line to standard error with its
 * name, the size of its data chunk and the flags, and returns 1; a missing file or one that is
 * not WAVE returns 0.
 */
#include <stdio.h>
#include <string.h>

static unsigned long le32(const unsigned char *b)
{
	return b[0] | (b[1] << 8) | (b[2] << 16) | ((unsigned long) b[3] << 24);
}

int PlaySound(const char *name, void *module, int flags)
{
	unsigned char head[12], chunk[8];
	long dataSize = -1;
	FILE *f = fopen(name, "rb");
	(void) module;
	if (f == NULL)
		return 0;
	if (fread(head, 1, 12, f) != 12 || memcmp(head, "RIFF", 4) != 0 || memcmp(head + 8, "WAVE", 4) != 0)
	{
		fclose(f);
		return 0;
	}
	while (fread(chunk, 1, 8, f) == 8)
	{
		if (memcmp(chunk, "data", 4) == 0)
		{
			dataSize = (long) le32(chunk + 4);
			break;
		}
		fseek(f, (long) ((le32(chunk + 4) + 1) & ~1UL), SEEK_CUR);
	}
	fclose(f);
	fprintf(stderr, "PlaySound stand-in: played %s, data %ld bytes, flags 0x%x\n", name, dataSize, flags);
	return 1;
}
