/* Stand-in for the native klcrashhandler library: only decompressFast, which leaves the bytes as
   they are (nothing is decoded) and returns their size. Leaves out everything else. */
int decompressFast(void *data, int size)
{
	(void)data;
	return size;
}
