/*
 * Carries an earlier exception in delayedException; InnerException and Message stay default.
 */
using System;
using Executors;
namespace Executors
{
	public class ExecutionException : Exception
	{
		public readonly Exception delayedException;
		public ExecutionException(Exception delayedException)
		{
			this.delayedException = delayedException;
		}
	}
}
