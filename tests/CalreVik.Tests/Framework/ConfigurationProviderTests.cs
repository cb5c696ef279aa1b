/*
 * Checks the JSON configuration provider against values bound the way the host binds them. An
 * in-memory configuration is bound to ApplicationConfigurationObject through the options system,
 * and the provider reads from the resulting IOptions; each test builds its own provider.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class ConfigurationProviderTests
    {
        /// <summary>
        /// The keys use the section:name form, so "ConnectionStrings:CalreVik" lands among
        /// connection strings and "Settings:Technical_TimeOut" among settings, where 45 is stored
        /// as text.
        /// </summary>
        private static JsonConfigurationProvider BuildProvider()
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:CalreVik"] = "Host=localhost;Database=calrevik",
                ["Settings:Technical_TimeOut"] = "45"
            }).Build();
            var services = new ServiceCollection();
            services.Configure<ApplicationConfigurationObject>(configuration);
            var options = services.BuildServiceProvider().GetRequiredService<IOptions<ApplicationConfigurationObject>>();
            return new JsonConfigurationProvider(options);
        }

        [Fact]
        public void Settings_file_sections_are_bound_and_read_by_key()
        {
            var provider = BuildProvider();

            Assert.Equal("Host=localhost;Database=calrevik", provider.GetConnectionString("CalreVik"));
            Assert.Equal(45, provider.GetKey<int>("Technical_TimeOut"));
            Assert.True(provider.HasSetting("Technical_TimeOut"));
        }

        [Fact]
        public void Missing_keys_raise_a_configuration_error()
        {
            var provider = BuildProvider();

            // An unknown name is refused with a TechnicalException carrying the ConfigurationError
            // code rather than returning null.
            var ex = Assert.Throws<TechnicalException>(() => provider.GetConnectionString("Other"));
            Assert.Equal((int)TechnicalExceptionCodesEnum.ConfigurationError, ex.Code);
            Assert.Contains("0x00000050 (ConfigurationError)", ex.Message);
            Assert.Throws<TechnicalException>(() => provider.GetKey<int>("Missing"));
        }
    }
}
