/*
 * Serves helper categories and their elements from GameHelperConfig, loading the config lazily
 * through Metadata.Config. Every accessor calls EnsureLoaded first, so a load that failed during
 * construction is retried on later calls. A single instance is shared through Instance().
 */
namespace Activities
{
    using Metadata = Metadata;
    using System.Collections.Generic;
    public class HelperCatalog
    {
        private Metadata.GameHelperConfig config;
        /// <summary>
        /// Null means not loaded yet; once set, the config is not read again.
        /// </summary>
        private List<Metadata.GameHelperCategory> categories;
        private static HelperCatalog instance;
        private HelperCatalog()
        {
            this.EnsureLoaded();
        }

        /// <summary>
        /// Returns null when the config still cannot be loaded.
        /// </summary>
        public List<Metadata.GameHelperCategory> Categories()
        {
            this.EnsureLoaded();
            return this.categories;
        }

        /// <summary>
        /// Returns a new list each call, so callers may change it freely. An index below 0 or past
        /// the end, a failed load, or a category without elements all give an empty list; for
        /// example, index 2 with two categories is empty.
        /// </summary>
        public List<Metadata.GameHelperElement> GetElements(int index)
        {
            if ((this.EnsureLoaded() && (this.categories.Count > index)) && (index >= 0))
            {
                Metadata.GameHelperCategory category = this.categories[index];
                if (category.elements == null)
                {
                    return new List<Metadata.GameHelperElement>();
                }
                return ExtendedEnumerable.ToList<Metadata.GameHelperElement>(category.elements);
            }
            return new List<Metadata.GameHelperElement>();
        }

        /// <summary>
        /// Falls back to the literal "sorry" while the config is unavailable.
        /// </summary>
        public string CannotExecuteHint()
        {
            if (this.EnsureLoaded())
            {
                return this.config.cannot_execute_hint;
            }
            return "sorry";
        }

        /// <summary>
        /// Copies the category references from config.helpers into a new list on the first
        /// successful load, and returns false while Config.Item still returns null.
        /// </summary>
        private bool EnsureLoaded()
        {
            if (this.categories == null)
            {
                this.config = Metadata.Config.Item<Metadata.GameHelperConfig>();
                if (this.config != null)
                {
                    this.categories = new List<Metadata.GameHelperCategory>();
                    foreach (Metadata.GameHelperCategory category in this.config.helpers)
                    {
                        this.categories.Add(category);
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        public static HelperCatalog Instance()
        {
            if (instance == null)
            {
                instance = new HelperCatalog();
            }
            return instance;
        }
    }
}
