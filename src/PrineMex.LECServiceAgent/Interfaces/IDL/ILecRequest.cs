/*
 * Contract for a request outcome: a success flag, error messages and an error code.
 */
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Interfaces.IDL
{
	public interface ILecRequest
	{
		bool RequestResult { get; set; }
		List<string> ErrorMessages { get; set; }
		ErrorCode ErrorCode { get; set; }
	}
}
