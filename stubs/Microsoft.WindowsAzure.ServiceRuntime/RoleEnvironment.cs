// Plain stand-in for the SDK 1.x role environment (Microsoft.WindowsAzure.ServiceRuntime), whose fabric can't be
// had: the application's appSettings stand in for the service configuration, the system's temp folder for local
// storage, and no fabric raises Changing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public abstract class RoleEntryPoint
    {
        public virtual bool OnStart()
        {
            return true;
        }
    }

    public static class RoleEnvironment
    {
        public static event EventHandler<RoleEnvironmentChangingEventArgs> Changing;

        public static bool IsAvailable
        {
            // Always true here; the SDK gives true only inside the fabric or its emulator.
            get { return true; }
        }

        public static LocalResource GetLocalResource(string localResourceName)
        {
            return new LocalResource(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), localResourceName)).FullName + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// A name that isn't set gives null here, while the SDK throws a RoleEnvironmentException.
        /// </summary>
        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            return ConfigurationManager.AppSettings[configurationSettingName];
        }
    }

    public class LocalResource
    {
        internal LocalResource(string rootPath)
        {
            RootPath = rootPath;
        }

        public string RootPath { get; private set; }
    }

    public class RoleEnvironmentChangingEventArgs : CancelEventArgs
    {
        public RoleEnvironmentChangingEventArgs(IList<RoleEnvironmentChange> changes)
        {
            Changes = new ReadOnlyCollection<RoleEnvironmentChange>(changes);
        }

        public ReadOnlyCollection<RoleEnvironmentChange> Changes { get; private set; }
    }

    public abstract class RoleEnvironmentChange
    {
    }

    public class RoleEnvironmentConfigurationSettingChange : RoleEnvironmentChange
    {
    }
}
