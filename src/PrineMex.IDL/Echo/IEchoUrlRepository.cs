/*
 * Declares a single EchoUrl lookup by URL string, without the shared repository bases.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;

namespace PrineMex.IDL.Echo
{
		public interface IEchoUrlRepository
		{
				EchoUrl GetEchoUrlByUrl(string url, IDbContext context);
		}
}
