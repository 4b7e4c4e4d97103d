/*
 * Three update modes with implicit values 0 to 2, so NoUpdate is the default.
 */
using QuasaNex.Core.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Newtonsoft.Json;

namespace QuasaNex.Core.Update
{
    public enum AppUpdateMode { NoUpdate, LocalNet, Web }
}
