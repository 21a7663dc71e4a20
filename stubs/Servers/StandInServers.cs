// Stand-in for the wheel-size web API (makes, years, models, search/by_model, answered by filtering wheelsize.json) and the app's activation (licence) server (which always refuses), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Servers
{
    public static class StandInServers
    {
        public const string WheelSizePath = "/v1/";
        public const string ActivationPath = "/QuaviRoWS/WebServiceVeldaRa.dll/";

        // wheelsize.json holds "makes", "models" (each with its make) and "vehicles" (each with make, model and year, in the shape of the app's WheelSizeVehicle).
        // The fields of a vehicle that search/by_model gives when no trim is asked for (the app's WheelSizeEngine).
        static readonly string[] EngineFields = { "slug", "market", "body", "trim", "generation", "fuel", "engine_type", "power" };

        public static WebApplication Start(string url)
        {
            JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "wheelsize.json")));

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.Logging.AddConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            app.Urls.Clear();
            app.Urls.Add(url);

            // Refit joins base path and route as "/v1/" + "/makes/": collapse the repeated slashes and drop the trailing one before routing.
            app.Use((context, next) =>
            {
                string path = context.Request.Path.Value ?? "";
                while (path.Contains("//"))
                {
                    path = path.Replace("//", "/");
                }
                if (path.Length > 1 && path.EndsWith("/"))
                {
                    path = path.TrimEnd('/');
                }
                context.Request.Path = path;
                return next(context);
            });
            app.UseRouting();

            app.MapGet("/v1/makes", () => Json(Makes(data)));
            app.MapGet("/v1/years", (HttpRequest request) => Json(Years(data, request.Query["make"])));
            app.MapGet("/v1/models", (HttpRequest request) => Json(Models(data, request.Query["make"], request.Query["year"])));
            app.MapGet("/v1/search/by_model", (HttpRequest request) => Json(Search(data, request.Query["make"], request.Query["model"], request.Query["year"], request.Query["trim"])));

            app.MapGet("/QuaviRoWS/WebServiceVeldaRa.dll/getClient", () => Results.Text("Bloqueado"));
            app.MapGet("/QuaviRoWS/WebServiceVeldaRa.dll/NovaAtivacaoSenha", () => Results.Text("NaoAtivou"));
            app.MapGet("/QuaviRoWS/WebServiceVeldaRa.dll/NovaAtivacao", (HttpRequest request) => Results.Text("Activation code sent to the Email " + request.Query["Email"]));

            app.Start();
            return app;
        }

        static IResult Json(JsonArray list)
        {
            return Results.Text(list.ToJsonString(), "application/json");
        }

        static JsonArray Makes(JsonNode data)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode make in data["makes"].AsArray())
            {
                list.Add(Names(make));
            }
            return list;
        }

        static JsonArray Years(JsonNode data, string make)
        {
            JsonArray list = new JsonArray();
            IEnumerable<int> years = Vehicles(data)
                .Where(vehicle => (string)vehicle["make"] == make)
                .Select(vehicle => (int)vehicle["year"])
                .Distinct()
                .OrderByDescending(year => year);
            foreach (int year in years)
            {
                list.Add(new JsonObject { ["slug"] = year, ["name"] = year });
            }
            return list;
        }

        static JsonArray Models(JsonNode data, string make, string year)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode model in data["models"].AsArray())
            {
                if ((string)model["make"] == make && Vehicles(data, make, (string)model["slug"], year).Any())
                {
                    list.Add(Names(model));
                }
            }
            return list;
        }

        static JsonArray Search(JsonNode data, string make, string model, string year, string trim)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode vehicle in Vehicles(data, make, model, year))
            {
                if (trim == null)
                {
                    JsonObject engine = new JsonObject();
                    foreach (string field in EngineFields)
                    {
                        engine[field] = vehicle[field]?.DeepClone();
                    }
                    list.Add(engine);
                }
                else if ((string)vehicle["slug"] == trim)
                {
                    JsonObject found = vehicle.DeepClone().AsObject();
                    found.Remove("make");
                    found.Remove("model");
                    found.Remove("year");
                    list.Add(found);
                }
            }
            return list;
        }

        static IEnumerable<JsonNode> Vehicles(JsonNode data)
        {
            return data["vehicles"].AsArray();
        }

        static IEnumerable<JsonNode> Vehicles(JsonNode data, string make, string model, string year)
        {
            return Vehicles(data).Where(vehicle => (string)vehicle["make"] == make
                && (string)vehicle["model"] == model
                && ((int)vehicle["year"]).ToString() == year);
        }

        static JsonObject Names(JsonNode item)
        {
            return new JsonObject { ["slug"] = (string)item["slug"], ["name"] = (string)item["name"], ["name_en"] = (string)item["name_en"] };
        }
    }
}
