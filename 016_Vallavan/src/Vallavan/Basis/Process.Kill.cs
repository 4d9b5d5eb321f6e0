namespace Vallavan.Basis
{
	public static partial class Process
	{
		/// Kill the process with the specified PID and its child processes; a process that has
		/// already gone is left alone.
		public static void kill(int pid)
		{
			System.Diagnostics.Process proc;
			try
			{
				proc = System.Diagnostics.Process.GetProcessById(pid);
			}
			catch (System.ArgumentException)
			{
				return;
			}
			using (proc)
			{
				proc.Kill(entireProcessTree: true);
			}
		}
	}
}
