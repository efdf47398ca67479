/*
 * Describes one loadable resource: an id, a prefab path, a settings data path, an enabled flag,
 * and int-coded category, theme, rarity and color flags. The IsMatch overloads test it against
 * color, category, theme and rarity filters, and the category/theme overload also collects the
 * rarity of each match. The GetObject methods load the settings asset from the data path once and
 * cache it. They then load the prefab from the object path through Resources and initialize that
 * prefab with the settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ResourceData : RENVEVIAClass
{
    #region Enums
    public enum ResourceModifications
    {
        None,
        Modified,
        New,
        Deleted
    }
    #endregion

    [Tooltip("Identifier of the resource data")]
    [SerializeField]
    [HideInInspector]
    private String id = string.Empty;

    [Tooltip("Object path of the resource data")]
    [SerializeField]
    [HideInInspector]
    private String objectPath = string.Empty;

    [HideInInspector]
    [SerializeField]
    private bool isEnabled;

    [Tooltip("Categories of the resource data")]
    [SerializeField]
    [HideInInspector]
    private int categories;

    [HideInInspector]
    [SerializeField]
    private int theme;

    [HideInInspector]
    [SerializeField]
    private int rarity;

    [SerializeField]
    [HideInInspector]
    private int appliedColorsBinary;

    [Tooltip("Data path of the resource data")]
    [SerializeField]
    [HideInInspector]
    private String dataPath = string.Empty;

    [NonSerialized]
    private EntityObjectSettings objectSettings;

    [NonSerialized]
    private List<ItemColorSettings.ColorTypes> appliedColors;

    private ResourceModifications resourceModification;

    #region Properties
    public String Id
    {
        get { return id; }
    }

    public String ObjectPath
    {
        get { return objectPath; }
    }

    public bool IsEnabled
    {
        get { return isEnabled; }
    }

    public int Categories
    {
        get { return categories; }
    }

    public int Theme
    {
        get { return theme; }
    }

    public int Rarity
    {
        get { return rarity; }
    }

    public int AppliedColorsBinary
    {
        get { return appliedColorsBinary; }
    }

    public List<ItemColorSettings.ColorTypes> AppliedColors
    {
        // Decodes AppliedColorsBinary as bit flags, with bit i standing for the i-th ColorTypes
        // value in Enum.GetValues order. It walks from the highest bit down and subtracts each bit
        // that fits. For 5 with at least three color types, 4 fits and adds the third type,
        // leaving 1; 2 does not fit; 1 adds the first type, giving [third, first]. A non-empty
        // result is cached, and a non-positive code returns null.
        get
        {
            if (appliedColors.IsFilled())
            {
                return appliedColors;
            }
            else if (!AppliedColorsBinary.IsPositive())
            {
                return null;
            }

            appliedColors = new List<ItemColorSettings.ColorTypes>();
            int colorFlagCode = AppliedColorsBinary;
            ItemColorSettings.ColorTypes[] colorTypes = Enum.GetValues(typeof(ItemColorSettings.ColorTypes)) as ItemColorSettings.ColorTypes[];
            for (int index = colorTypes.Length - 1; index >= 0; --index)
            {
                int tempColorTypeCode = 1 << index;
                if (tempColorTypeCode > colorFlagCode)
                {
                    continue;
                }

                colorFlagCode -= tempColorTypeCode;
                appliedColors.Add(colorTypes[index]);
            }
            return appliedColors;
        }
    }
    #endregion

    #region IsMatch
    public bool IsMatch(List<ItemColorSettings.ColorTypes> colorFilter)
    {
        // True only when both lists are non-empty and share at least one color; a null
        // AppliedColors fails the test.
        return colorFilter.IsFilled() && AppliedColors.IsFilled() && colorFilter.FindAll(c => AppliedColors.Contains(c)).IsFilled();
    }

    /// <summary>
    /// A negative theme or category turns that filter off. The theme must match exactly. The
    /// category passes when any single enum flag is set in both the filter and this resource, so a
    /// filter of Wallpapers | Floors matches a resource in Floors. Every pass adds this resource's
    /// rarity to availableRarities through SafelyAdd.
    /// </summary>
    public bool IsMatch(int category, int theme, List<ItemRaritySettings.RaritySettings> availableRarities)
    {
        bool isThemeFilled = !theme.IsNegative();
        if (isThemeFilled && !this.theme.Equals(theme))
        {
            return false;
        }

        bool isCategoryFilled = !category.IsNegative();
        if (isCategoryFilled)
        {
            ItemCategorySettings.ObjectCategories filterObjectCategory = (ItemCategorySettings.ObjectCategories)category;
            foreach (ItemCategorySettings.ObjectCategories type in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
            {
                if (filterObjectCategory.HasFlag(type) && ((ItemCategorySettings.ObjectCategories)categories).HasFlag(type))
                {
                    availableRarities.SafelyAdd((ItemRaritySettings.RaritySettings)rarity);
                    return true;
                }
            }
            return false;
        }

        availableRarities.SafelyAdd((ItemRaritySettings.RaritySettings)rarity);
        return true;
    }

    public bool IsActive
    {
        // Requires both this resource's own flag and the theme event for its theme to be enabled.
        get { return isEnabled && ThemeEventManager.Instance.GetThemeEvent((ThemeEvent.Themes)theme).IsEnabled; }
    }

    public bool IsMatch(ItemRaritySettings.RaritySettings rarity)
    {
        // Compares the stored int with the rarity's integer value.
        return this.rarity.Equals((int)rarity);
    }
    #endregion

    #region Other Setters
    public ResourceModifications ResourceModification
    {
        get { return resourceModification; }
        set { resourceModification = value; }
    }
    #endregion

    /// <summary>
    /// Returns default when the settings cannot be loaded or the predicate rejects them. Otherwise
    /// Initialize is called on the prefab asset returned by Resources.Load, not on a scene
    /// instance; ItemSpawner, for one, then calls InstantiateObject on it.
    /// </summary>
    public T1 GetObject<T1, T2>(Predicate<T2> isMatch = null) where T1 : EntityObject where T2 : EntityObjectSettings
    {
        T2 objectSettings = GetObject<T2>(isMatch);
        if (objectSettings.IsNullOrEmpty())
        {
            return default(T1);
        }

        T1 entityObject = Resources.Load<T1>(objectPath);
        entityObject.Initialize(objectSettings);

        return entityObject;
    }

    public T2 GetObject<T2>(Predicate<T2> isMatch = null) where T2 : EntityObjectSettings
    {
        // Both paths are required, even though only the data path is loaded here.
        if (dataPath.IsNullOrEmpty() || objectPath.IsNullOrEmpty())
        {
            return default(T2);
        }

        if (objectSettings.IsNullOrEmpty())
        {
            // Loaded once and cached in the field. The cache is typed EntityObjectSettings, so a
            // later call with an incompatible T2 gets null from the casts below.
            objectSettings = Resources.Load<T2>(dataPath);
        }

        // The predicate runs on every call, including calls served from the cache.
        if (isMatch.Exists() && !isMatch(objectSettings as T2))
        {
            return default(T2);
        }
        return objectSettings as T2;
    }

    public T1 GetObject<T1, T2>(T2 objectSettings) where T1 : EntityObject where T2 : EntityObjectSettings
    {
        // Uses the given settings instead of loading them from the data path.
        T1 entityObject = Resources.Load<T1>(objectPath);
        entityObject.Initialize(objectSettings);

        return entityObject;
    }

    public IEnumerator GetObjectAsync<T1, T2>(T2 objectSettings, Action<T1> loadedAction) where T1 : EntityObject where T2 : EntityObjectSettings
    {
        // Waits a frame before starting the asynchronous load; the callback receives the
        // initialized prefab asset once the request completes.
        yield return null;
        ResourceRequest request = Resources.LoadAsync<T1>(objectPath);
        yield return request;
        T1 newObject = request.asset as T1;
        newObject.Initialize(objectSettings);
        loadedAction(newObject);
    }
}
