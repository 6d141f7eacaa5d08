using System.Linq;
using Microsoft.WindowsAzure.Diagnostics;
using Microsoft.WindowsAzure.ServiceRuntime;

namespace WebRole1
{
    public class WebRole : RoleEntryPoint
    {
        private static void RoleEnvironmentChanging(object sender, RoleEnvironmentChangingEventArgs e) {
            if (e.Changes.Any(change => change is RoleEnvironmentConfigurationSettingChange))
                e.Cancel = true;
        }

        private static void SetConfigurationSetting(string configName, System.Func<string, bool> configSetter) {
            configSetter(RoleEnvironment.GetConfigurationSettingValue(configName));
        }
    }
}
