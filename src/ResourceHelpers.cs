/*
 * Looks up localized strings by name from one resource manager, which is created on the first
 * request and kept for every later call.
 */
#region Using directives

using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

#endregion

namespace CylaRix.Components.Windows.Wizards
{
    internal sealed class ResourceHelpers
    {
        private ResourceHelpers()
        {
        }

        public static String GetResourceString(String name)
        {
            if (ResourceHelpers.resourceManager == null)
            {
                // Bound to the assembly that made this first call; later callers reuse the same
                // manager.
                ResourceHelpers.resourceManager =
                    new ResourceManager("CylaRix.Components.Windows.Wizards.StringResources",
                    System.Reflection.Assembly.GetCallingAssembly());
            }

            // GetString gives null when the name is not in the resources.
            return ResourceHelpers.resourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        #region Member variables

        private static ResourceManager resourceManager;

        #endregion
    }
}
