/*
 * Validates a login against one credential pair held in the "apiCredentials" configuration
 * section, where the password is stored as a keyed hash. IsValidUser re-reads that section on
 * every call, verifies the supplied password through IKeyedHashService using the class's fixed
 * pepper, and then compares the username.
 */
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Framework.Cryptography.Abstractions;
using Microsoft.Extensions.Configuration;
using NLog;
using System;

namespace CalreVik.Connectivity.Api.Services.Authentication
{
    public class UserManagementService : IUserManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IConfiguration _configuration;
        private readonly IKeyedHashService _hashService;
        /// <summary>
        /// Passed as the key argument to VerifyHash, so stored hashes only verify against the same
        /// bytes used when they were created.
        /// </summary>
        private readonly byte[] _hashPepper = {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00
        };

        public UserManagementService(
            IConfiguration configuration,
             IKeyedHashService hashService
        )
        {
            _configuration = configuration;
            _hashService = hashService;
        }

        public bool IsValidUser(string userName, string password)
        {
            Logger.Info("Verifying if the provided credentails are valid for the requesting user");
            try
            {
                // If the section is missing, Get returns null and the next line throws, which
                // reaches the catch block below.
                var apiCredentials = _configuration.GetSection("apiCredentials").Get<ApiCredentials>();
                var validUsername = apiCredentials.UserName;
                var hashPassword = apiCredentials.Password;

                // The && short-circuits, so the username is compared only after the password hash
                // matches; the comparison is case-sensitive.
                if (_hashService.VerifyHash(password, hashPassword, _hashPepper) && (validUsername == userName))
                {
                    Logger.Info("Authentication success");
                    return true;
                }
                else
                {
                    Logger.Info("Authentication failed");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "An exception has occured while trying to validate the provided user name and password");
                // The exception is logged and rethrown unchanged, so callers see the original
                // error rather than a false result.
                throw;
            }
        }
    }
}
