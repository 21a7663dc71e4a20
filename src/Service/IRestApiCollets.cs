/*
 * Refit call that sends an email and reads back an integer.
 */
using System.Threading.Tasks;
using Refit;

namespace VeldaRa.Service
{
	public interface IRestApiCollets
	{
		[Get("/procutusers/Email?email={email}")]
		Task<int> GetActivationCode(string email);
	}
}
