/*
 * Decides which licensed features are active by decrypting the stored licence keys again on every
 * query. DecryptLicenceKey turns each stored key into a typed model using the embedded public key.
 * Every availability check then filters those models by module code, subtype and expiry.
 * Connectivity and authentication names inside a key are CRC32 hashes, so they are recovered by
 * hashing every known enum name and comparing. UpsertLicenceKey and RemoveLicenceKey write through
 * the key service and report outcomes in a result object instead of throwing. No decrypted state
 * is cached between calls.
 */
using CalreVik.Connectivity.Common.Enums;
using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Licences;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Licence
{
    public class LicenceManagementService : ILicenceManagementService
    {
        //NLog
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// DecryptLicenceKey decrypts every stored and every submitted key with this PEM public
        /// key.
        /// </summary>
        private const string PublicKey = "-----BEGIN PUBLIC KEY-----\r\n        <LICENCE_PUBLIC_KEY_PLACEHOLDER>\r\n        -----END PUBLIC KEY-----";
        /// <summary>
        /// Prefix prepended to each candidate internal name before CRC32 verification in
        /// UnhashConnectivity and UnhashAuthentication. Keys hashed with a different prefix will
        /// not match any name.
        /// </summary>
        private const string Rc32Salt = "<CRC32_SALT_PLACEHOLDER>";

        #region Ctor
        private readonly IRSACryptographyService _rsaCryptographyService;
        private readonly ICrc32HashService _crc32HashService;
        private readonly ILicenceModuleService _licenceModuleService;
        private readonly ILicenceKeyService _licenceKeyService;
        private readonly IUserService _userService;

        public LicenceManagementService(IRSACryptographyService rsaCryptographyService, ICrc32HashService crc32HashService, ILicenceModuleService licenceModuleService, ILicenceKeyService licenceKeyService, IUserService userService)
        {
            _rsaCryptographyService = rsaCryptographyService;
            _crc32HashService = crc32HashService;
            _licenceModuleService = licenceModuleService;
            _licenceKeyService = licenceKeyService;
            _userService = userService;
        }
        #endregion
        #region Users

        /// <summary>
        /// Check if the max user is available
        /// and not exceed over the licence agreement
        /// </summary>
        public bool IsUserCreationAvailable()
        {
            // The comparison is strict. With a licence for 10 users and 10 active users this
            // returns false, so the next creation is refused. With no APPL key the maximum is 0,
            // so creation is never available.
            return GetMaxUserOfLicence() > _userService.GetAllActiveUsers().Count();
        }

        /// <summary>
        /// Return if module is activate with the licence key
        /// </summary>
        /// <param name="moduleCode"></param>
        public bool IsModuleAvailable(LicenceModuleCode moduleCode)
        {
            // Portal (P) and advanced module (A) have no keys of their own. They are flags carried
            // inside an unexpired APPL key, set from its fifth field in DecryptLicenceKey.
            if (moduleCode == LicenceModuleCode.P || moduleCode == LicenceModuleCode.A)
            {
                return GetAllLicenceKeyModels().Where(e => e.ModuleCode == LicenceModuleCode.APPL && e is LicenceKeyAppModel)
                    .Cast<LicenceKeyAppModel>().Any(e => !e.ExpirationDate.IsExpired && ((e.PortalAccess && moduleCode == LicenceModuleCode.P) || (e.AdvancedModuleAccess && moduleCode == LicenceModuleCode.A)));
            }

            // Every other code needs at least one unexpired key with a matching module code. When
            // several keys share a code, any one of them is enough.
            return GetAllLicenceKeyModels().Any(e => e != null && e.ModuleCode == moduleCode && !e.ExpirationDate.IsExpired);
        }

        /// <summary>
        /// Compares the name recovered by UnhashAuthentication with the enum member's name. A key
        /// whose hash matched no member carries an empty name and grants nothing.
        /// </summary>
        public bool IsAuthenticationAvailable(ExternalAuthenticationTypeEnum authenticationType)
        {
            return GetAllLicenceKeyModels()
                       .Where(e => e.ModuleCode == LicenceModuleCode.AUTH && e is LicenceKeyAuthenticationModel)
                       .Cast<LicenceKeyAuthenticationModel>()
                       .Any(e => e.AuthenticationName == Enum.GetName(typeof(ExternalAuthenticationTypeEnum), authenticationType) && !e.ExpirationDate.IsExpired);
        }

        public bool ExistAuthenticationModuleAvailable()
        {
            // True when any authentication type is licensed. Each probe calls
            // IsAuthenticationAvailable, which decrypts every stored key again.
            return ((ExternalAuthenticationTypeEnum[])Enum.GetValues(typeof(ExternalAuthenticationTypeEnum))).Any(IsAuthenticationAvailable);
        }
        #endregion
        public bool IsConnectivityAvailable(string connectivityName)
        {
            return GetAllLicenceKeyModels()
                .Where(e => e.ModuleCode == LicenceModuleCode.CONN && e is LicenceKeyConnectivityModel)
                .Cast<LicenceKeyConnectivityModel>().Any(e =>
                {
                    var isAValidConnectivity = false;
                    // A key naming the CsvConnectivity connector does not grant by name match. It
                    // grants the four automatic Csv technologies instead.
                    if (e.ConnectivityName == Enum.GetName(typeof(ConnectorTypeEnum), ConnectorTypeEnum.CsvConnectivity))
                    {
                        isAValidConnectivity = connectivityName == "Csv_Metadata_Automatic" ||
                                               connectivityName == "Csv_Association_Automatic" ||
                                               connectivityName == "Csv_DataQuality_Automatic" ||
                                               connectivityName == "Csv_MetadataTranslations_Automatic";
                    }
                    else if (e.ConnectivityName == "Csv")
                    {
                        // A key that UnhashConnectivity resolved to the fallback name Csv grants
                        // the four manual Csv technologies.
                        isAValidConnectivity = connectivityName == "Csv_Association" ||
                                               connectivityName == "Csv_DataQuality" ||
                                               connectivityName == "Csv_Metadata" ||
                                               connectivityName == "Csv_MetadataTranslations";
                    }
                    else
                    {
                        // Other connectors match by name, ignoring case. A key whose hash matched
                        // nothing carries an empty name and matches no non-empty request.
                        isAValidConnectivity = connectivityName.Equals(e.ConnectivityName, StringComparison.OrdinalIgnoreCase);
                    }

                    // The name must fit and the key must be unexpired. An expired key grants
                    // nothing even when the name fits.
                    return isAValidConnectivity && !e.ExpirationDate.IsExpired;
                });
        }

        /// <summary>
        /// Return if module is activate with internal name.
        /// Internal name link to the Yml configuration.
        /// </summary>
        /// <param name="targetKey">Internal name of license module</param>
        public bool IsModuleAvailable(string targetKey)
        {
            // Internal names without a mapping give null and are reported as available, so only
            // the names listed in GetModuleCodeOfKey are gated by a licence.
            var moduleCode = GetModuleCodeOfKey(targetKey);
            return moduleCode == null || IsModuleAvailable(moduleCode.Value);
        }

        private LicenceModuleCode? GetModuleCodeOfKey(string targetKey)
        {
            // Several configuration names share one code. The three DataQuality names all need a
            // QUAL key, and both GDPR names need a GDPR key.
            switch (targetKey)
            {
                case "Documentation": return LicenceModuleCode.DOC;
                case "Advanced module": return LicenceModuleCode.A;
                case "Portal": return LicenceModuleCode.P;
                case "DataQuality":
                case "AdvancedModule_DataQuality":
                case "Organization_DataQuality":
                    return LicenceModuleCode.QUAL;
                case "GDPR":
                case "AdvancedModule_GDPR":
                    return LicenceModuleCode.GDPR;
            }
            return null;
        }

        #region Licence Key Management
        /// <summary>
        /// Add or update one licence key in the BDD
        /// </summary>
        /// <param name="key">Licence key to add</param>
        public LicenceManagementServiceResult UpsertLicenceKey(string key)
        {
            // Every failure path sets a result code instead of throwing, so callers must inspect
            // ResultEnum.
            var resultService = new LicenceManagementServiceResult();
            try
            {
                // An undecryptable or malformed key comes back null and is reported as
                // WrongLicenceKey before anything is written.
                var decryptKeyObject = DecryptLicenceKey(key);
                if (decryptKeyObject == null)
                {
                    resultService.ResultEnum = LicenceManagementServiceResultEnum.WrongLicenceKey;
                    return resultService;
                }

                // Expired keys are refused when added. Stored keys can still expire later, and the
                // availability checks then skip them.
                if (decryptKeyObject.ExpirationDate.IsExpired)
                {
                    resultService.ResultEnum = LicenceManagementServiceResultEnum.LicenceKeyExpired;
                    Logger.Info($"Licence key is expired {decryptKeyObject.ExpirationDate:g}");
                    return resultService;
                }
                string internalName;
                // The module lookup name depends on the key type. CONN and AUTH keys use their
                // recovered connector or authentication name, and other codes use the description
                // of the module code.
                if (decryptKeyObject.ModuleCode == LicenceModuleCode.CONN)
                {
                    internalName = LicenceModuleKeys.ConnectivityLicenceInternalName(((LicenceKeyConnectivityModel)decryptKeyObject).ConnectivityName);
                }
                else if(decryptKeyObject.ModuleCode == LicenceModuleCode.AUTH)
                {
                    internalName = LicenceModuleKeys.AuthenticationLicenceInternalName(((LicenceKeyAuthenticationModel)decryptKeyObject).AuthenticationName);
                }
                else
                {
                    internalName = decryptKeyObject.ModuleCode.GetDescription();
                }
                var licenceModule = _licenceModuleService.GetByName(internalName);
                // A missing module throws, and the catch below turns that into AddError.
                licenceModule = licenceModule ?? throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                    "Licence module named " + internalName + " not found");

                // One key is kept per module. An existing key for the module is overwritten with
                // the new text rather than a second row being added.
                var licenceKeyObject = _licenceKeyService.GetByModuleId(licenceModule.Id.Value) ?? new LicenceKey
                {
                    ModuleId = licenceModule.Id
                };

                // The raw encrypted text is stored, not the decrypted model, and it is decrypted
                // again on every read.
                licenceKeyObject.Key = key;
                _licenceKeyService.Save(licenceKeyObject);
                resultService.ResultEnum = LicenceManagementServiceResultEnum.AddSuccess;
                resultService.LicenceId = licenceKeyObject.Id
                    .GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.ObjectHasInvalidId, "Empty value for licence key id " + licenceKeyObject));
                resultService.ModuleId = licenceKeyObject.ModuleId;
            }
            catch (Exception exception)
            {
                // Any exception, including the module-not-found one, is logged and reported as
                // AddError.
                Logger.Error(exception);
                resultService.ResultEnum = LicenceManagementServiceResultEnum.AddError;
            }
            return resultService;
        }

        /// <summary>
        /// Remove one licence key of the BDD
        /// </summary>
        /// <param name="licenceKeyId">Id of licence key to remove</param>
        public LicenceManagementServiceResult RemoveLicenceKey(long licenceKeyId)
        {
            var resultService = new LicenceManagementServiceResult();
            try
            {
                // The key is read first so its ModuleId can still be returned after the physical
                // delete. A null ModuleId throws on .Value and ends in the catch as DeleteError.
                var licenceKeyObject = _licenceKeyService.GetById(licenceKeyId);
                resultService.ModuleId = licenceKeyObject.ModuleId.Value;
                _licenceKeyService.DeletePhysical(licenceKeyId);
                resultService.LicenceId = licenceKeyId;
                resultService.ResultEnum = LicenceManagementServiceResultEnum.DeleteSuccess;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Not possible delete license ");
                // LicenceId is set on failure too, so callers can tell which removal failed.
                resultService.LicenceId = licenceKeyId;
                resultService.ResultEnum = LicenceManagementServiceResultEnum.DeleteError;
            }

            return resultService;
        }

        public IEnumerable<LicenceKeyModel> GetAllLicenceKeyModels()
        {
            // Decrypts every stored key on each call. Keys that fail to parse are left out, so the
            // checks see only readable keys. ToList materializes the result, so callers that
            // enumerate twice do not decrypt twice.
            return _licenceKeyService.GetAll().Select(licenceKey => DecryptLicenceKey(licenceKey.Key)).Where(licenceKeyValues => licenceKeyValues != null).ToList();
        }

        public bool GetLicenceByTechnologyConnectivity(IEnumerable<ScheduleTechnology> scheduleTechnologies)
        {
            // The flag becomes true as soon as one technology is covered by an unexpired matching
            // CONN key. Because || short-circuits, later technologies are not checked, and an
            // empty list gives false.
            var isExpireStatus = false;
            foreach (var scheduleTechnology in scheduleTechnologies)
            {
                isExpireStatus = isExpireStatus || GetAllLicenceKeyModels()
                    .Where(e => e.ModuleCode == LicenceModuleCode.CONN && e is LicenceKeyConnectivityModel)
                    .Cast<LicenceKeyConnectivityModel>().Any(e =>
                    {
                        bool isAValidConnectivity;
                        // Applies the same Csv rules as IsConnectivityAvailable to each
                        // technology's InternalName.
                        if (e.ConnectivityName == Enum.GetName(typeof(ConnectorTypeEnum), ConnectorTypeEnum.CsvConnectivity))
                        {
                            isAValidConnectivity = scheduleTechnology.InternalName == "Csv_Association_Automatic" ||
                                                   scheduleTechnology.InternalName == "Csv_DataQuality_Automatic" ||
                                                   scheduleTechnology.InternalName == "Csv_Metadata_Automatic" ||
                                                   scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic";
                        }
                        else if (e.ConnectivityName == "Csv")
                        {
                            isAValidConnectivity = scheduleTechnology.InternalName == "Csv_Association" ||
                                                   scheduleTechnology.InternalName == "Csv_DataQuality" ||
                                                   scheduleTechnology.InternalName == "Csv_Metadata" ||
                                                   scheduleTechnology.InternalName == "Csv_MetadataTranslations";
                        }
                        else
                        {
                            // Here other connectors need an exact, case-sensitive match.
                            isAValidConnectivity = e.ConnectivityName == scheduleTechnology.InternalName;
                        }

                        return isAValidConnectivity && !e.ExpirationDate.IsExpired;
                    });
            }
            return isExpireStatus;
        }
        #endregion

        #region Get Config to service

        /// <summary>
        /// Return the user license agreement
        /// (max user authorised)
        /// </summary>
        public int GetMaxUserOfLicence()
        {
            // Takes the users number of the first APPL key in stored order, whether expired or
            // not. A null number, or no APPL key at all, gives 0.
            return GetAllLicenceKeyModels()
                .Where(e => e.ModuleCode == LicenceModuleCode.APPL && e is LicenceKeyAppModel)
                .Cast<LicenceKeyAppModel>().Select(l => l.UsersNumber).FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// Decrypt licence key with component
        /// </summary>
        /// <param name="key">the licence key to decrypt</param>
        private LicenceKeyModel DecryptLicenceKey(string key)
        {
            try
            {
                // The decrypted text is '@'-separated: client name, module code, expiry as
                // yyyyMMdd, a type-specific fourth field, and for APPL keys an optional fifth
                // field of access flags.
                var licenceKeyValues = _rsaCryptographyService.DecryptTextWithPublic(key, PublicKey, true).Split('@');
                Enum.TryParse(licenceKeyValues[1], out LicenceModuleCode licenceCodeKey);
                LicenceKeyModel licenceKeyModel = null;
                if (licenceCodeKey == LicenceModuleCode.APPL)
                {
                    // For APPL keys the fourth field is the user count. A non-numeric value
                    // throws, and the key is then treated as unreadable.
                    licenceKeyModel = new LicenceKeyAppModel
                    {
                        UsersNumber = int.Parse(licenceKeyValues[3])
                    };
                    // The flags field is searched for the names of A and P. For example, a fifth
                    // field of AP sets both AdvancedModuleAccess and PortalAccess. Without a fifth
                    // field both stay false.
                    if (licenceKeyValues.Length > 4)
                    {
                        ((LicenceKeyAppModel)licenceKeyModel).AdvancedModuleAccess = licenceKeyValues[4].Contains(Enum.GetName(typeof(LicenceModuleCode), LicenceModuleCode.A));
                        ((LicenceKeyAppModel)licenceKeyModel).PortalAccess = licenceKeyValues[4].Contains(Enum.GetName(typeof(LicenceModuleCode), LicenceModuleCode.P));
                    }
                }
                else if (licenceCodeKey == LicenceModuleCode.CONN)
                {
                    // For CONN and AUTH keys the fourth field holds a hash, which is turned back
                    // into a name by trying every known name.
                    licenceKeyModel = new LicenceKeyConnectivityModel
                    {
                        ConnectivityName = UnhashConnectivity(licenceKeyValues[3])
                    };
                }
                else if (licenceCodeKey == LicenceModuleCode.AUTH)
                {
                    licenceKeyModel = new LicenceKeyAuthenticationModel
                    {
                        AuthenticationName = UnhashAuthentication(licenceKeyValues[3])
                    };
                }
                else
                {
                    licenceKeyModel = new LicenceKeyModel();
                }
                licenceKeyModel.ClientName = licenceKeyValues[0];
                licenceKeyModel.ModuleCode = licenceCodeKey;
                // The expiry must be exactly eight digits in yyyyMMdd form. Anything else throws,
                // and the whole key becomes null.
                licenceKeyModel.ExpirationDate = new CalreVik.Framework.CustomType.ExpirationDate(DateTime.ParseExact(licenceKeyValues[2], "yyyyMMdd",
                        System.Globalization.CultureInfo.InvariantCulture));
                // The original encrypted text is kept on the model, so callers can relate it back
                // to the stored key.
                licenceKeyModel.LicenseKey = key;
                return licenceKeyModel;
            }
            catch (Exception)
            {
                // Any failure, from decryption to a missing field index, yields null. Only a
                // generic message is logged, not the exception itself.
                Logger.Error("Error on Parse licence key");
                return null;
            }
        }

        /// <summary>
        /// Attribue value in the licence for connectivity.
        /// The name in the licence is a unique hash, according to the connector name in the application.
        /// </summary>
        /// <param name="hashConnectivity">Hash of type (<see cref="ConnectorTypeEnum"/>) connectivity</param>
        /// <returns>The type of connectivity</returns>
        private string UnhashConnectivity(string hashConnectivity)
        {
            // A CRC32 hash cannot be reversed, so each ConnectorTypeEnum name is salted, hashed
            // and compared in turn, and the first match wins.
            foreach (var module in Enum.GetNames(typeof(ConnectorTypeEnum)))
            {
                var internalName = LicenceModuleKeys.ConnectivityLicenceInternalName(module);
                if (_crc32HashService.VerifyHash(Rc32Salt + internalName, hashConnectivity))
                {
                    return module;
                }
            }

            // Checked after all enum names. A match resolves to the plain name Csv, which the
            // availability checks map to the manual Csv technologies.
            if (_crc32HashService.VerifyHash(Rc32Salt + "Csv" + "Connectivity", hashConnectivity))
            {
                return "Csv";
            }
            // No match gives an empty name rather than null, so the key still parses but grants no
            // connectivity.
            return string.Empty;
        }

        private string UnhashAuthentication(string hashAuthentication)
        {
            // Performs the same reverse lookup over ExternalAuthenticationTypeEnum names. No match
            // leaves an empty name.
            foreach (var external in Enum.GetNames(typeof(ExternalAuthenticationTypeEnum)))
            {
                var internalName = LicenceModuleKeys.AuthenticationLicenceInternalName(external);
                if (_crc32HashService.VerifyHash(Rc32Salt + internalName, hashAuthentication))
                {
                    return external;
                }
            }

            return string.Empty;
        }
        #endregion

        #region Ai Search Module
        public bool AiSearchModuleIsActivate()
        {
            // AI search is an ordinary module code, so it needs an unexpired AISEARCH key.
            return IsModuleAvailable(LicenceModuleCode.AISEARCH);
        }
        #endregion
    }
}
