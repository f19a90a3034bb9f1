/*
 * Copies every entry of one Xamarin.Forms resource dictionary into another; a null source does
 * nothing.
 */
using Xamarin.Forms;

namespace Shared.Core.Helpers
{
    public static class ResourceDictionaryHelper
    {
        public static void MergeResources(this ResourceDictionary baseResources, ResourceDictionary resourcesToAdd)
        {
            if (resourcesToAdd == null)
                return;
            foreach (var resourceToAdd in resourcesToAdd)
            {
                // Indexer assignment replaces an existing key instead of throwing as Add would, so
                // the added dictionary wins on duplicates.
                baseResources[resourceToAdd.Key] = resourceToAdd.Value;
            }
        }
    }
}
