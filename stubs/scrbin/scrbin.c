/*
 * Stand-in for the device maker's native scenario converter, scrbin.dll, which cannot be had
 * here. It exports the four entry points that FileManager.ScrBin declares but does no format
 * work: each one copies the input file to the output file. It returns 0 when the copy is made,
 * 1 when the input cannot be read and 2 when the output cannot be written.
 */
#include <stdio.h>

static short copy_file(const char *input, const char *output)
{
	char buffer[4096];
	size_t count;
	FILE *in = fopen(input, "rb");
	FILE *out;

	if (in == NULL)
		return 1;
	out = fopen(output, "wb");
	if (out == NULL)
	{
		fclose(in);
		return 2;
	}
	while ((count = fread(buffer, 1, sizeof(buffer), in)) > 0)
	{
		if (fwrite(buffer, 1, count, out) != count)
		{
			fclose(in);
			fclose(out);
			return 2;
		}
	}
	fclose(in);
	return fclose(out) == 0 ? 0 : 2;
}

short Exp_scr2bin_plist_convert(const char *input_sch_fileName, const char *output_bin_fileName)
{
	return copy_file(input_sch_fileName, output_bin_fileName);
}

short Exp_scr2bin_keyconf_convert(const char *input_sch_fileName, const char *output_bin_fileName)
{
	return copy_file(input_sch_fileName, output_bin_fileName);
}

short Exp_bin2scr_keyconf_convert(const char *input_bin_fileName, const char *output_sch_fileName)
{
	return copy_file(input_bin_fileName, output_sch_fileName);
}

short Exp_bin2scr_plist_convert(const char *input_bin_fileName, const char *output_sch_fileName)
{
	return copy_file(input_bin_fileName, output_sch_fileName);
}
