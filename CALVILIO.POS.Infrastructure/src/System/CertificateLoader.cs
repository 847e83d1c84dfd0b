/*
 * Loads a PKCS#12 certificate from raw bytes and a password, keeping one cached instance. Load
 * asks CachedCertificateIsValid whether the bytes and password match the last ones used. On a
 * match it returns the cached certificate; otherwise it disposes the old one, builds a new one,
 * and records the inputs for the next call.
 */
using System.Security.Cryptography.X509Certificates;

namespace CALVILIO.POS.Infrastructure.System;

public static class CertificateLoader {
    static byte[] lastBytes = [];
    static string lastPassword = string.Empty;

    static X509Certificate2 cachedCertificate;

    public static X509Certificate2 Load(byte[] certBytes, string certPassword) {
        if (cachedCertificate != null && CachedCertificateIsValid(certBytes, certPassword)) {
            return cachedCertificate;
        }


        // Any instance returned earlier is disposed here, so callers should not keep using it
        // after passing different inputs.
        cachedCertificate?.Dispose();
        cachedCertificate = null;


        // Mono reads the PKCS#12 only through the certificate's constructor.
        cachedCertificate = new X509Certificate2(
            rawData: certBytes,
            password: certPassword,
            keyStorageFlags: X509KeyStorageFlags.DefaultKeySet
        );
        lastBytes = certBytes;
        lastPassword = certPassword;
        return cachedCertificate;
    }

    static bool CachedCertificateIsValid(byte[] certBytes, string certPassword) {
        if (lastPassword != certPassword) {
            return false;
        }

        // Comparing lengths first keeps the loop below from indexing past the end of lastBytes.
        if (certBytes.Length != lastBytes.Length) {
            return false;
        }

        for (var i = 0; i < certBytes.Length; i++) {

            if (certBytes[i] != lastBytes[i]) {
                return false;
            }
        }

        return true;
    }
}
