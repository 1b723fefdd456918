// Stand-in for Stan's Assets foundation (SA.Foundation.Templates: SA_Result, SA_Error; SA.Common.Data named by a using only).
using System;

namespace SA.Foundation.Templates
{
	[Serializable]
	public class SA_Error
	{
		public int Code { get; private set; }
		public string Message { get; private set; }

		public SA_Error(int code, string message)
		{
			Code = code;
			Message = message;
		}
	}

	[Serializable]
	public class SA_Result
	{
		public SA_Error Error { get; private set; }
		public bool IsSucceeded { get { return Error == null; } }

		public SA_Result()
		{
		}

		public SA_Result(SA_Error error)
		{
			Error = error;
		}
	}
}

// Only named by a using: one type makes the namespace exist in the assembly.
namespace SA.Common.Data
{
	internal static class Namespace
	{
	}
}
