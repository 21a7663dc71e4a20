/*
 * Refit interface for the vehicle fitment service. Each call passes the key plus the choices made
 * so far, narrowing from makes to years, models, trims (returned as WheelSizeEngine) and finally
 * full vehicles with wheel data. Refit fills each {name} in a route from the parameter of the same
 * name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using VeldaRa.Model;

namespace VeldaRa.Service
{
    public interface IRestApi
    {

        [Get("/makes/?user_key={key}")]
        Task<List<WheelSizeMake>> GetAllMakes(string key);

        [Get("/years/?user_key={key}&make={make}")]
        Task<List<WheelSizeYear>> GetAllYears(string key, string make);

        [Get("/models/?user_key={key}&make={make}&year={year}")]
        Task<List<WheelSizeModel>> GetAllModel(string key, string make, string year);

        [Get("/search/by_model/?user_key={key}&make={make}&model={model}&year={year}")]
        Task<List<WheelSizeEngine>> GetAllEngine(string key, string make, string model, string year);

        [Get("/search/by_model/?user_key={key}&make={make}&model={model}&year={year}&trim={trim}")]
        Task<List<WheelSizeVehicle>> GetAllVehicle(string key, string make, string model, string year, string trim);
    }
}
