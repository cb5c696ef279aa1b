/*
 * Registers the hash, keyed-hash, CRC32, RSA and Rijndael services as single instances, so the
 * whole container shares one object of each.
 */
using Autofac;
using CalreVik.Framework.Cryptography;
using CalreVik.Framework.Cryptography.Abstractions;

namespace CalreVik.Framework.DependencyInjection
{
    /// <summary>
    /// Hash and encryption services
    /// </summary>
    public class CryptographyModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(CryptographyModule));
            base.Load(builder);
            builder.RegisterType<SHA256HashService>().As<IHashService>().SingleInstance();
            builder.RegisterType<KeyedHashService>().As<IKeyedHashService>().SingleInstance();
            builder.RegisterType<Crc32HashService>().As<ICrc32HashService>().SingleInstance();
            builder.RegisterType<RSACryptographyService>().As<IRSACryptographyService>().SingleInstance();
            // One shared RijndaelCryptographyService can serve every caller because it has no
            // fields and builds a fresh Aes object on each call.
            builder.RegisterType<RijndaelCryptographyService>().As<IRijndaelCryptographyService>().SingleInstance();
        }
    }
}
