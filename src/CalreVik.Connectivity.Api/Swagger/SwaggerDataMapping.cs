/*
 * Supplies sample request bodies for the Swagger UI. Each class implements IExamplesProvider for
 * one request type and is found by the assembly scan in SwaggerSetup, which also enables the
 * example filters that attach the samples. All four samples carry the same connectivity
 * parameters, keyed Server, Login, Password, Schema and Instance.
 */
using CalreVik.Connectivity.Api.Dto;
using Swashbuckle.AspNetCore.Filters;

using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Swagger
{
    /// <summary>
    /// Only this sample names a target, UNITTEST, besides the parameters.
    /// </summary>
    public class ExecConnectivityRequestExample : IExamplesProvider<ExecConnectivityRequest>
    {
        public ExecConnectivityRequest GetExamples()
        {
            var request = new ExecConnectivityRequest
            {
                TargetName = "UNITTEST", 
                ConnectivityParameters = new Dictionary<string, string>
                {
                    { "Server", "MyServer" },
                    { "Login", "MyLogin" },
                    { "Password", "MYPassword" },
                    { "Schema", "MySchema" },
                    { "Instance", "MyInstance" },
                }
            };

            return request;
        }
    }

    /// <summary>
    /// Discovery sample carrying the parameters alone.
    /// </summary>
    public class DiscoverElementsRequestExample : IExamplesProvider<DiscoverElementsRequest>
    {
        public DiscoverElementsRequest GetExamples()
        {
            var request = new DiscoverElementsRequest
            {
                ConnectivityParameters = new Dictionary<string, string>
                {
                    { "Server", "MyServer" },
                    { "Login", "MyLogin" },
                    { "Password", "MYPassword" },
                    { "Schema", "MySchema" },
                    { "Instance", "MyInstance" },
                }
            };

            return request;
        }
    }

    /// <summary>
    /// Adds an Identiant value to the shared parameter set.
    /// </summary>
    public class ExtendDiscoverElementsRequestExample : IExamplesProvider<ExtendDiscoverElementsRequest>
    {
        public ExtendDiscoverElementsRequest GetExamples()
        {
            var request = new ExtendDiscoverElementsRequest
            {
                Identiant = "MyIdent",
                ConnectivityParameters = new Dictionary<string, string>
                {
                    { "Server", "MyServer" },
                    { "Login", "MyLogin" },
                    { "Password", "MYPassword" },
                    { "Schema", "MySchema" },
                    { "Instance", "MyInstance" },
                }
            };

            return request;
        }
    }

    /// <summary>
    /// Connection-test sample. Each GetExamples call builds a new object, so a change to one sample
    /// never reaches the others.
    /// </summary>
    public class TestConnectionRequestExample : IExamplesProvider<TestConnectionRequest>
    {
        public TestConnectionRequest GetExamples()
        {
            var request = new TestConnectionRequest
            {
                ConnectivityParameters = new Dictionary<string, string>
                {
                    { "Server", "MyServer" },
                    { "Login", "MyLogin" },
                    { "Password", "MYPassword" },
                    { "Schema", "MySchema" },
                    { "Instance", "MyInstance" },
                }
            };

            return request;
        }
    }
}
