/*
 * Records, per section type, which model names are supported, filling one shared static table from
 * the two-argument constructor and answering lookups through IsModelSupported.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using IR.Integration.Util;

namespace Invixium.Integration
{
    class SupportedModelsAttribute : Attribute    // supported models
    {
        public SupportedModelsAttribute()
        {

        }

        public SupportedModelsAttribute(string sectionType, string models)
        {
            if (sm_supportedModels.ContainsKey(sectionType))
                Trace.WriteLine("Duplicate section type listed for " + sectionType);
            // Splits on commas without trimming, so "A, B" stores " B"; a repeated section type is
            // traced and then overwritten.
            sm_supportedModels[sectionType] = models.Split(',').ToList();
        }
        static Dictionary<string, List<string>> sm_supportedModels = new Dictionary<string, List<string>>();

        public static bool IsModelSupported(string sectionType, string model)
        {
            if (sm_supportedModels.ContainsKey(sectionType))
                return sm_supportedModels[sectionType].Contains(model);

            return false;
        }
    }
}
