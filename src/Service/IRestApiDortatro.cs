/*
 * Declares a Refit client whose methods each issue an HTTP GET, fill the route's query
 * placeholders from same-named parameters and return the raw response body as a string.
 */
using Refit;
using System.Threading.Tasks;

namespace VeldaRa.Service
{
    public interface IRestApiDortatro
    {
        [Get("/getClient?id_Mobile={id_Mobile}")]
        Task<string> GetActivation(string id_Mobile);
        [Get("/NovaAtivacao?Email={Email}")]
        Task<string> GetSendNewActivation(string Email);
        /// <summary>
        /// Each of the four values is placed in the query string, so all of them appear in the
        /// request URL.
        /// </summary>
        [Get("/NovaAtivacaoSenha?CodigoMobile={CodigoMobile}&Email={Email}&CodigoAtivacao={CodigoAtivacao}&UserAtivacao={UserAtivacao}")]
        Task<string> GetSendNewActivationPassword(string CodigoMobile, string Email, string CodigoAtivacao, string UserAtivacao);
        [Get("/logAcessos?Email={Email}&Flag={Flag}")]
        Task<string> GetLogAcessos(string Email, string Flag);
        /// <summary>
        /// All nine vehicle fields are passed as strings, so numeric values must be formatted by
        /// the caller.
        /// </summary>
        [Get("/logvehicle?Database={Database}&Year={Year}&Make={Make}&Vehicle={Vehicle}&SubModel={SubModel}&SubModel1={SubModel1}&RimDiam={RimDiam}&RimBoltDiam={RimBoltDiam}&RimBolt={RimBolt}")]
        Task<string> GetLogVehicles(string Database, string Year, string Make, string Vehicle, string SubModel, string SubModel1, string RimDiam, string RimBoltDiam, string RimBolt);
    }
}
