/*
 * Switches the process-wide ServicePointManager certificate policy between the policy that was in
 * place first and a policy that accepts every certificate.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;
using CommonUtilities.OS;
using CommonUtilities.BSP;

namespace CommonUtilities
{
  static class X509CertificatePolicy
  {
    private class TrustAllCertificatePolicy : ICertificatePolicy
    {
      public bool CheckValidationResult(ServicePoint sp,
                                        X509Certificate cert,
                                        WebRequest req,
                                        int problem)
      {
        // Returns true whatever the problem code, so every server certificate passes.
        return true;
      }
    }

    private static ICertificatePolicy defPolicy;

    /// <param name="isToSet">
    /// If true this restores the server certificate validation by SSL, if false this disables
    /// the SSL checks.
    /// </param>
    public static void SetValidationCertificate(bool isToSet)
    {
      // The policy is captured only on the first call, before this class replaces it, so a later
      // call with true can restore it.
      if (defPolicy == null)
      {
        defPolicy = ServicePointManager.CertificatePolicy;
      }
      if (isToSet==true)
      {
        ServicePointManager.CertificatePolicy = defPolicy;
      }
      else
      {
        ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
      }
    }
  }
}
