/*
 * Draws one card of a booster pack. Initialize places the card by its index and caches
 * per-instance materials from the renderer, so it must run before UpdateObject. UpdateObject
 * copies the preset's card mesh and colours onto those materials and darkens cards that sit
 * further back. An optional item preview is loaded through a coroutine, and any earlier load is
 * stopped first.
 */
using UnityEngine;

public class BoosterPackCardObject : UIObject
{
    #region Variables
    [UnityEngine.Tooltip("MeshFilter used by the Card"), SerializeField] private MeshFilter cardFilter;
    [SerializeField, UnityEngine.Tooltip("MeshRenderer used by the Card")] private MeshRenderer cardRenderer;
    [UnityEngine.Tooltip("Material index of the Card (Highlight)"), SerializeField] private int cardHighlightMaterialIndex = default(int);
    [UnityEngine.Tooltip("Material index of the Card (Background)"), SerializeField] private int cardBackgroundMaterialIndex = 1;
    [SerializeField, UnityEngine.Tooltip("Material index of the Card text")] private int cardTextMaterialIndex = 1;
    [SerializeField, UnityEngine.Tooltip("ItemObject preview")] private ItemObjectPreview itemPreviewObject;
    /// <summary>
    /// The card's Z is index * -depthPerCard, so with 0.1 the card at index 3 sits at Z -0.3.
    /// </summary>
    [UnityEngine.Tooltip("Default added Z value for each extra card"), SerializeField] private float depthPerCard = 0.1f;
    /// <summary>
    /// Subtracted from each RGB channel once per index: with 0.05 the card at index 2 loses 0.1
    /// from each channel.
    /// </summary>
    [UnityEngine.Tooltip("Extra shading (darkness) for each card behind the first one"), SerializeField] private float shadePerCard = 0.05f;
    private Material cardHighlightMaterial;
    private Material cardBackgroundMaterial;
    private Material cardTextMaterial;
    /// <summary>
    /// Handle of the running preview load, kept so the next HandleItemPreview call can stop it.
    /// </summary>
    private Coroutine isLoading;
    #endregion

    #region Properties
    public Material CardHighlightMaterial { get { return cardHighlightMaterial; } }
    public Material CardBackgroundMaterial { get { return cardBackgroundMaterial; } }
    public Material CardTextMaterial { get { return cardTextMaterial; } }
    #endregion

    #region Main Methods
    public void Initialize(int index, bool setPosition = true, BoosterPackCardTransformSettings transformSettings = null)
    {
        base.Initialize();

        if (setPosition)
        {
            if (transformSettings.Exists())
            {
                // Given transform settings position the card, but the per-index depth offset is
                // still passed in.
                transformSettings.SetTransform(transform, true, (index * -depthPerCard));
            }
            else
            {
                // Fallback placement: Y rises 0.1 and Z recedes depthPerCard per index, so index 2
                // gives (0, 0.2, -0.2) with the defaults.
                transform.localPosition = new Vector3(0.0f, index * 0.1f, (index * -depthPerCard));
            }
        }

        // Renderer.materials hands back per-renderer copies, and they are written back as
        // sharedMaterials below, so later colour changes affect only this card.
        var materials = cardRenderer.materials;

        // Each index must be inside the renderer's material array. With the defaults, background
        // and text both use index 1, so they hold the same Material unless the inspector changes
        // one.
        cardHighlightMaterial = materials[cardHighlightMaterialIndex];
        cardBackgroundMaterial = materials[cardBackgroundMaterialIndex];
        cardTextMaterial = materials[cardTextMaterialIndex];

        cardRenderer.sharedMaterials = materials;

        itemPreviewObject.Initialize();
    }

    /// <summary>
    /// Relies on the materials cached by Initialize. The index drives the shading, so it should
    /// match the index used to place the card.
    /// </summary>
    public void UpdateObject(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset, int index, bool handlePreview = default(bool), bool handleShade = true)
    {
        Enable();

        var cardObject = boosterPackPreset.CardObject;
        // The mesh is copied only when the preset's card object has a MeshFilter; otherwise the
        // current mesh stays.
        var cardObjectFilter = cardObject.GetComponent<MeshFilter>();

        if (cardObjectFilter.Exists())
        {
            cardFilter.sharedMesh = cardObjectFilter.sharedMesh;
        }

        if (handleShade)
        {
            // Example: highlight (0.8, 0.6, 0.4) at index 2 with 0.05 per card becomes (0.7, 0.5,
            // 0.3), and alpha is forced to 1.
            var extraShade = shadePerCard * index;

            cardHighlightMaterial.color = new Color(boosterPackPreset.CardHighlightColor.r - extraShade, boosterPackPreset.CardHighlightColor.g - extraShade, boosterPackPreset.CardHighlightColor.b - extraShade, 1);
            cardBackgroundMaterial.color = new Color(boosterPackPreset.CardBackgroundColor.r - extraShade, boosterPackPreset.CardBackgroundColor.g - extraShade, boosterPackPreset.CardBackgroundColor.b - extraShade, 1);
        }
        else
        {
            // Without shading the preset colours are used as they are, including their alpha.
            cardHighlightMaterial.color = boosterPackPreset.CardHighlightColor;
            cardBackgroundMaterial.color = boosterPackPreset.CardBackgroundColor;
        }

        // The text colour is set through the shader's _TintColor property, not Material.color, and
        // it is never shaded.
        cardTextMaterial.SetColor("_TintColor", boosterPackPreset.CardTextColor);

        if (handlePreview) { HandleItemPreview(boosterPackSettings, boosterPackPreset); }
    }

    void HandleItemPreview(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset)
    {
        // Stops the previous load so its callback cannot overwrite the preview for the new pack.
        if (isLoading.Exists()) { StopCoroutine(isLoading); }

        // The preview is reset even when the preset has no preview, which clears any item left
        // from a previous pack.
        itemPreviewObject.Reset();

        if (boosterPackPreset.HasItemPreview)
        {
            var resourceData = ResourceManager.Instance.GetObject(EntityObject.ObjectTypes.Item, boosterPackSettings.ItemPreviewId);

            if (resourceData.Exists())
            {
                var itemObjectSettings = resourceData.GetObject<ItemObjectSettings>();

                if (itemObjectSettings.Exists())
                {
                    // When the async load finishes, the callback hands the loaded item to the
                    // preview.
                    isLoading = StartCoroutine(resourceData.GetObjectAsync<ItemObject, ItemObjectSettings>(itemObjectSettings, delegate (ItemObject i) { itemPreviewObject.UpdateAppearance(i); }));
                }
            }
        }
    }
    #endregion
}
