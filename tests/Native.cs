/*
 * Test helpers: unmanaged ANSI strings, and a two-thread counter that checks a lock.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

static unsafe class Native
{
	public static sbyte* Text(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);

	public static int CountOnTwoThreads(Action enter, Action leave)
	{
		int count = 0;
		ThreadStart work = () =>
		{
			for (int i = 0; i < 100000; i++)
			{
				enter();
				// This increment is unsynchronised, so the total of 200000 is reached only if
				// enter and leave exclude each other.
				count++;
				leave();
			}
		};
		var other = new Thread(work);
		other.Start();
		work();
		other.Join();
		return count;
	}
}
