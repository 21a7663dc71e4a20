/*
 * Implements IRestApi, IRestApiCollets and IRestApiDortatro with three private classes nested in
 * the static Generated class. Each class holds an HttpClient and a Refit IRequestBuilder given at
 * construction. Every method packs its parameters into an object array in declaration order and
 * asks the builder for the request delegate of the interface method with the same name and
 * parameter types. It then invokes that delegate with the client and the array and casts the
 * returned object to the declared Task type. Each method appears twice with identical bodies, once
 * public and once as an explicit interface member, and PreserveAttribute at the end marks the
 * classes so trimming keeps them.
 */
#pragma warning disable
namespace Refit.Implementation {
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::VeldaRaRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class Generated
    {
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::VeldaRaRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class VeldaRaServiceIRestApi
        : global::VeldaRa.Service.IRestApi
    {
        /// <inheritdoc />
        public HttpClient Client { get; }
        /// <summary>
        /// Refit's builder for IRestApi. It carries the request description read from the
        /// interface's attributes, so this class holds no URLs or HTTP verbs of its own.
        /// </summary>
        readonly Refit.IRequestBuilder requestBuilder;

        /// <summary>
        /// Both values are stored as given with no null check, so a null builder or client shows up
        /// only when a method is first called, not here.
        /// </summary>
        public VeldaRaServiceIRestApi(HttpClient client, Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }



        /// <inheritdoc />
        public Task<List<global::VeldaRa.Model.WheelSizeMake>> GetAllMakes(string key)
        {
            // The array order must match both the Type array and the interface parameter list,
            // because the delegate binds values to the request by position. GetAllMakes takes just
            // the key.
            var arguments = new object[] { key };
            // BuildRestResultFuncForMethod finds the interface method by its name plus the exact
            // parameter types, so the Type array is what picks an overload. The delegate it
            // returns yields object, hence the cast to the declared Task type.
            return (Task<List<global::VeldaRa.Model.WheelSizeMake>>) requestBuilder.BuildRestResultFuncForMethod("GetAllMakes", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<List<global::VeldaRa.Model.WheelSizeYear>> GetAllYears(string key, string make)
        {
            // Two strings, key then make. Because the array is typed object, swapping them would
            // compile and send each value in the other's place.
            var arguments = new object[] { key, make };
            // Nothing is sent until the delegate runs. The task completes once the response is
            // read and deserialized into a list of WheelSizeYear, and by Refit's default a
            // non-success status faults it with an ApiException.
            return (Task<List<global::VeldaRa.Model.WheelSizeYear>>) requestBuilder.BuildRestResultFuncForMethod("GetAllYears", new Type[] { typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<List<global::VeldaRa.Model.WheelSizeModel>> GetAllModel(string key, string make, string year)
        {
            // The order here is key, make, year, while GetAllEngine below takes make, model, year.
            // Each array follows its own method's parameter list.
            var arguments = new object[] { key, make, year };
            // The method-name string and this three-entry Type array must both stay in step with
            // the IRestApi declaration, or the builder finds no matching method when the call is
            // made.
            return (Task<List<global::VeldaRa.Model.WheelSizeModel>>) requestBuilder.BuildRestResultFuncForMethod("GetAllModel", new Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<List<global::VeldaRa.Model.WheelSizeEngine>> GetAllEngine(string key, string make, string model, string year)
        {
            // Four values: key, make, model, year. Year is a string, so no number formatting
            // happens in this class.
            var arguments = new object[] { key, make, model, year };
            // Deserializes into List<WheelSizeEngine>; the caller awaits the task to get either
            // the list or the exception.
            return (Task<List<global::VeldaRa.Model.WheelSizeEngine>>) requestBuilder.BuildRestResultFuncForMethod("GetAllEngine", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<List<global::VeldaRa.Model.WheelSizeVehicle>> GetAllVehicle(string key, string make, string model, string year, string trim)
        {
            // Five values, the most of any IRestApi method, with trim last to match its parameter
            // position.
            var arguments = new object[] { key, make, model, year, trim };
            // The delegate is requested from the builder on every call rather than stored, so the
            // class keeps no state between requests.
            return (Task<List<global::VeldaRa.Model.WheelSizeVehicle>>) requestBuilder.BuildRestResultFuncForMethod("GetAllVehicle", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<List<global::VeldaRa.Model.WheelSizeMake>> global::VeldaRa.Service.IRestApi.GetAllMakes(string key)
        {
            // Explicit implementation: C# maps IRestApi.GetAllMakes to this member rather than to
            // the public one above. Every call made through the interface type lands here, while
            // the public one is reached only through the class type.
            var arguments = new object[] { key };
            // The body matches the public GetAllMakes exactly. A change to one must be copied to
            // the other, or calls through the class and through the interface will behave
            // differently.
            return (Task<List<global::VeldaRa.Model.WheelSizeMake>>) requestBuilder.BuildRestResultFuncForMethod("GetAllMakes", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<List<global::VeldaRa.Model.WheelSizeYear>> global::VeldaRa.Service.IRestApi.GetAllYears(string key, string make)
        {
            // Used for IRestApi-typed calls, with the same key-then-make order as the public
            // GetAllYears.
            var arguments = new object[] { key, make };
            return (Task<List<global::VeldaRa.Model.WheelSizeYear>>) requestBuilder.BuildRestResultFuncForMethod("GetAllYears", new Type[] { typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<List<global::VeldaRa.Model.WheelSizeModel>> global::VeldaRa.Service.IRestApi.GetAllModel(string key, string make, string year)
        {
            // Explicit counterpart of GetAllModel, with the same three-value array.
            var arguments = new object[] { key, make, year };
            return (Task<List<global::VeldaRa.Model.WheelSizeModel>>) requestBuilder.BuildRestResultFuncForMethod("GetAllModel", new Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<List<global::VeldaRa.Model.WheelSizeEngine>> global::VeldaRa.Service.IRestApi.GetAllEngine(string key, string make, string model, string year)
        {
            // Explicit counterpart of GetAllEngine; four values in parameter order.
            var arguments = new object[] { key, make, model, year };
            return (Task<List<global::VeldaRa.Model.WheelSizeEngine>>) requestBuilder.BuildRestResultFuncForMethod("GetAllEngine", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<List<global::VeldaRa.Model.WheelSizeVehicle>> global::VeldaRa.Service.IRestApi.GetAllVehicle(string key, string make, string model, string year, string trim)
        {
            // Explicit counterpart of GetAllVehicle; five values in parameter order.
            var arguments = new object[] { key, make, model, year, trim };
            return (Task<List<global::VeldaRa.Model.WheelSizeVehicle>>) requestBuilder.BuildRestResultFuncForMethod("GetAllVehicle", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }
        
    }

    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::VeldaRaRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class VeldaRaServiceIRestApiCollets
        : global::VeldaRa.Service.IRestApiCollets
    {
        /// <inheritdoc />
        public HttpClient Client { get; }
        /// <summary>
        /// A separate builder from the IRestApi class's, because each interface gets its own
        /// request descriptions.
        /// </summary>
        readonly Refit.IRequestBuilder requestBuilder;

        /// <summary>
        /// Construction mirrors the IRestApi class; the two classes share no state.
        /// </summary>
        public VeldaRaServiceIRestApiCollets(HttpClient client, Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }



        /// <inheritdoc />
        public Task<int> GetActivationCode(string email)
        {
            // A single email value in the array.
            var arguments = new object[] { email };
            // Declared as Task<int>, so the response body is deserialized to a number rather than
            // returned as text, unlike the string methods of IRestApiDortatro.
            return (Task<int>) requestBuilder.BuildRestResultFuncForMethod("GetActivationCode", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<int> global::VeldaRa.Service.IRestApiCollets.GetActivationCode(string email)
        {
            // Explicit counterpart used for calls typed as IRestApiCollets.
            var arguments = new object[] { email };
            return (Task<int>) requestBuilder.BuildRestResultFuncForMethod("GetActivationCode", new Type[] { typeof(string) } )(Client, arguments);
        }
        
    }

    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::VeldaRaRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class VeldaRaServiceIRestApiDortatro
        : global::VeldaRa.Service.IRestApiDortatro
    {
        /// <inheritdoc />
        public HttpClient Client { get; }
        readonly Refit.IRequestBuilder requestBuilder;

        /// <summary>
        /// Built the same way as the other two classes, with its own client and builder.
        /// </summary>
        public VeldaRaServiceIRestApiDortatro(HttpClient client, Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }



        /// <inheritdoc />
        public Task<string> GetActivation(string id_Mobile)
        {
            // Task<string> makes Refit hand back the response body as raw text with no
            // deserialization, so any parsing is left to the caller.
            var arguments = new object[] { id_Mobile };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetActivation", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<string> GetSendNewActivation(string Email)
        {
            // A single Email value.
            var arguments = new object[] { Email };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetSendNewActivation", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<string> GetSendNewActivationPassword(string CodigoMobile, string Email, string CodigoAtivacao, string UserAtivacao)
        {
            // Four values in this order: CodigoMobile, Email, CodigoAtivacao, UserAtivacao. All
            // are strings, so mixing up the two codes still compiles and is sent as is.
            var arguments = new object[] { CodigoMobile, Email, CodigoAtivacao, UserAtivacao };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetSendNewActivationPassword", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<string> GetLogAcessos(string Email, string Flag)
        {
            // Email first, then Flag.
            var arguments = new object[] { Email, Flag };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetLogAcessos", new Type[] { typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        public Task<string> GetLogVehicles(string Database, string Year, string Make, string Vehicle, string SubModel, string SubModel1, string RimDiam, string RimBoltDiam, string RimBolt)
        {
            // Nine values, the longest list in this file. The array, the nine typeof(string)
            // entries and the interface parameters must all keep the same order, Database first
            // and RimBolt last.
            var arguments = new object[] { Database, Year, Make, Vehicle, SubModel, SubModel1, RimDiam, RimBoltDiam, RimBolt };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetLogVehicles", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<string> global::VeldaRa.Service.IRestApiDortatro.GetActivation(string id_Mobile)
        {
            // Explicit counterpart; every IRestApiDortatro-typed call uses these bodies rather
            // than the public ones above.
            var arguments = new object[] { id_Mobile };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetActivation", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<string> global::VeldaRa.Service.IRestApiDortatro.GetSendNewActivation(string Email)
        {
            // Explicit counterpart of GetSendNewActivation.
            var arguments = new object[] { Email };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetSendNewActivation", new Type[] { typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<string> global::VeldaRa.Service.IRestApiDortatro.GetSendNewActivationPassword(string CodigoMobile, string Email, string CodigoAtivacao, string UserAtivacao)
        {
            // Explicit counterpart, with the same four-value order as the public method.
            var arguments = new object[] { CodigoMobile, Email, CodigoAtivacao, UserAtivacao };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetSendNewActivationPassword", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<string> global::VeldaRa.Service.IRestApiDortatro.GetLogAcessos(string Email, string Flag)
        {
            // Explicit counterpart, with Email then Flag.
            var arguments = new object[] { Email, Flag };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetLogAcessos", new Type[] { typeof(string), typeof(string) } )(Client, arguments);
        }


        /// <inheritdoc />
        Task<string> global::VeldaRa.Service.IRestApiDortatro.GetLogVehicles(string Database, string Year, string Make, string Vehicle, string SubModel, string SubModel1, string RimDiam, string RimBoltDiam, string RimBolt)
        {
            // Explicit counterpart, with the same nine-value order as the public method.
            var arguments = new object[] { Database, Year, Make, Vehicle, SubModel, SubModel1, RimDiam, RimBoltDiam, RimBolt };
            return (Task<string>) requestBuilder.BuildRestResultFuncForMethod("GetLogVehicles", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
        }
        
    }
    }
}
#pragma warning restore
namespace VeldaRaRefitInternalGenerated
{
    using System;
    
    /// <summary>
    /// The Xamarin linker recognises a preservation attribute by the name PreserveAttribute
    /// regardless of its namespace. This local copy therefore marks the classes above to survive
    /// trimming, since Refit creates them through reflection rather than by direct reference.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.AttributeUsage( global::System.AttributeTargets.Class |
                    global::System.AttributeTargets.Struct |
                    global::System.AttributeTargets.Enum |
                    global::System.AttributeTargets.Constructor |
                    global::System.AttributeTargets.Method |
                    global::System.AttributeTargets.Property |
                    global::System.AttributeTargets.Field |
                    global::System.AttributeTargets.Event |
                    global::System.AttributeTargets.Interface |
                    global::System.AttributeTargets.Delegate)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class PreserveAttribute : global::System.Attribute
    {
        /// <summary>
        /// When true, every member of the marked type is kept, not only the type itself.
        /// </summary>
        public bool AllMembers;
        /// <summary>
        /// When true, the marked member is kept only if its declaring type is kept. The uses in
        /// this file set neither field.
        /// </summary>
        public bool Conditional;
    }
}
