/*
 * Draws a booster pack box in the store, with up to maxCards card objects inside and copies of
 * itself stacked behind it to show quantity. The main object runs Initialize, which spawns a
 * hidden shadow, the stack copies (each set up through InitializeStack) and the cards, then caches
 * per-instance box materials. UpdateObject later recolours the box, cards, stacks and item preview
 * from a pack's settings. It enables or disables each stack copy by the stack count the pack
 * amount calls for, and moves the box by the stack offset. Opening or selecting the pack goes
 * through the linked store content.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterPackObject : UIObject
{
    #region Serialized Variables
    [SerializeField, UnityEngine.Tooltip("MeshFilter used for the CardBox")] private MeshFilter cardBoxFilter;
    [SerializeField, UnityEngine.Tooltip("MeshFilter used for the front of the CardBox")] private MeshFilter cardBoxBackFilter;
    [SerializeField, UnityEngine.Tooltip("MeshRenderer used for the front of the CardBox")] private MeshRenderer cardBoxMeshRenderer;
    [SerializeField, UnityEngine.Tooltip("MeshRenderer used for the back of the CardBox")] private MeshRenderer cardBoxBackMeshRenderer;
    [SerializeField, UnityEngine.Tooltip("UILabel used for the CardBox title")] private UILabel cardBoxTitleLabel;
    [SerializeField, UnityEngine.Tooltip("GameObject which contains the CardBox amount")] private GameObject cardBoxAmountObject;
    [SerializeField, UnityEngine.Tooltip("ItemObject preview")] private ItemObjectPreview itemPreviewObject;
    [SerializeField, UnityEngine.Tooltip("UILabel used for the CardBox amount")] private UILabel cardBoxAmountLabel;
    [SerializeField, UnityEngine.Tooltip("UISprite used for the CardBox amount shadow")] private UISprite cardBoxAmountBackground;
    [SerializeField, UnityEngine.Tooltip("UISprite used for the CardBox amount shadow")] private UISprite cardBoxAmountShadow;
    [SerializeField, UnityEngine.Tooltip("Holder object for the cards")] private Transform cardHolder;
    [SerializeField, UnityEngine.Tooltip("Maximum cards shown")] private int maxCards = 10;
    [SerializeField, UnityEngine.Tooltip("Material index of the CardPack text material")] private int cardBoxTextMaterialIndex = 1;
    [SerializeField, UnityEngine.Tooltip("Material index of the CardPack text material")] private int cardBoxPatternMaterialIndex = default(int);
    /// <summary>
    /// Holds one entry per card index. CreateCards reads an entry for every index below maxCards,
    /// so this list needs at least maxCards entries.
    /// </summary>
    [SerializeField, UnityEngine.HideInInspector] private List<BoosterPackCardTransformSettings> boosterPackCardTransformSettings = new List<BoosterPackCardTransformSettings>();
    [SerializeField] private Material shadowMaterial;
    /// <summary>
    /// A stack copy at index n is coloured at 1 - shadePerStack * n; copy 2 at 0.05 is drawn at 0.9
    /// brightness.
    /// </summary>
    [SerializeField, UnityEngine.Tooltip("Extra shading (darkness) for each stack behind the first one")] private float shadePerStack = 0.05f;
    /// <summary>
    /// Stack tiers. Lookups with FindLast and MinBoosterPacks &lt;= amount take the last qualifying
    /// entry in list order.
    /// </summary>
    [UnityEngine.SerializeField, UnityEngine.HideInInspector] private BoosterPackStacksDropDownList boosterPackStacks = new BoosterPackStacksDropDownList();
    #endregion

    #region Variables
    private List<BoosterPackCardObject> boosterPackCards = new List<BoosterPackCardObject>();
    private Material cardBoxTextMaterial;
    private Material cardBoxPatternMaterial;
    private Material[] cardBoxFrontMaterials;
    private Material[] cardBoxBackMaterials;
    private BoosterPackSettings boosterPackSettings;
    /// <summary>
    /// Set by the tier overload of UpdateObject and passed back to the store content in
    /// SelectBoosterPack.
    /// </summary>
    private int tierIndex;
    private Vector3 basePosition = Vector3.one;
    private Vector3 baseScale = Vector3.one;
    /// <summary>
    /// Stack copies made by CreateStacks; only the main object fills this list.
    /// </summary>
    private List<BoosterPackObject> boosterPackStacksObjects;
    private StoreTabContent linkedContent;
    private Coroutine isLoading;
    /// <summary>
    /// 0 on the main object; copies get 1, 2, ... from CreateStacks, and the value scales their
    /// shading.
    /// </summary>
    private int stackIndex;
    /// <summary>
    /// Taken from the stack tier in UpdateObject. It is applied there from basePosition and again
    /// on top of the current position by SetPositionOffset.
    /// </summary>
    private Vector3 positionOffset;
    private Animation boosterPackAnimation;
    private GameObject shadowGameObject;
    #endregion

    #region Properties
    public Vector3 BasePosition
    {
        set
        {
            basePosition = value;
        }
        get
        {
            return basePosition;
        }
    }
    public Vector3 BaseScale
    {
        set
        {
            baseScale = value;
        }
        get
        {
            return baseScale;
        }
    }
    #endregion

    #region Main Methods
    public void Initialize(StoreTabContent linkedContent, BoosterPackObject resourceObject, int numberOfPacks = -1)
    {
        base.Initialize();

        this.linkedContent = linkedContent;

        // The main object's shadow comes from the first stack tier's ShadowObject, so
        // boosterPackStacks must not be empty. It sits at Z 0.5 under CardBoxObject and stays
        // hidden until UpdateObject decides.
        shadowGameObject = boosterPackStacks.List.First().ShadowObject.InstantiateGameObject(transform.FindChild("Content/ModelObjects/CardBoxObject"), new Vector3(0, 0, 0.5f), 0.0f, 1.0f, "ShadowObject");
        shadowGameObject.GetComponent<Renderer>().sharedMaterial = shadowMaterial;
        shadowGameObject.SetActive(false);

        // Stack copies cache their own materials in InitializeStack; this object's materials are
        // cached after its stacks and cards exist.
        CreateStacks(resourceObject, numberOfPacks);
        CreateCards();

        // Renderer.materials gives per-renderer copies. Writing them back as sharedMaterials makes
        // later colour changes on the cached arrays show on this box only.
        cardBoxBackMaterials = cardBoxBackMeshRenderer.materials;
        cardBoxFrontMaterials = cardBoxMeshRenderer.materials;

        cardBoxTextMaterial = cardBoxFrontMaterials[cardBoxTextMaterialIndex];
        cardBoxPatternMaterial = cardBoxFrontMaterials[cardBoxPatternMaterialIndex];

        cardBoxMeshRenderer.sharedMaterials = cardBoxFrontMaterials;
        cardBoxBackMeshRenderer.sharedMaterials = cardBoxBackMaterials;

        itemPreviewObject.Initialize();

        // Only the main object keeps its Animation; InitializeStack destroys it on copies.
        boosterPackAnimation = transform.FindChild("Content").GetComponent<Animation>();
    }

    /// <summary>
    /// Run through the instantiate callback in CreateStacks for each copy. The shadow object is
    /// passed only to the last copy.
    /// </summary>
    public void InitializeStack(int stackIndex, GameObject shadowObject = default(GameObject))
    {
        base.Initialize();

        this.stackIndex = stackIndex;

        if (shadowObject.Exists())
        {
            shadowGameObject = shadowObject.InstantiateGameObject(transform.FindChild("Content/ModelObjects/CardBoxObject"), new Vector3(0, 0, 0.5f), 0.0f, 1.0f, "ShadowObject");
            shadowGameObject.GetComponent<Renderer>().sharedMaterial = shadowMaterial;
            shadowGameObject.SetActive(false);
        }

        cardBoxBackMaterials = cardBoxBackMeshRenderer.materials;
        cardBoxFrontMaterials = cardBoxMeshRenderer.materials;

        cardBoxTextMaterial = cardBoxFrontMaterials[cardBoxTextMaterialIndex];
        cardBoxPatternMaterial = cardBoxFrontMaterials[cardBoxPatternMaterialIndex];

        cardBoxMeshRenderer.sharedMaterials = cardBoxFrontMaterials;
        cardBoxBackMeshRenderer.sharedMaterials = cardBoxBackMaterials;

        // Copies show neither the amount badge nor the title, only the shaded box.
        cardBoxAmountObject.SetActive(false);
        cardBoxTitleLabel.gameObject.SetActive(false);

        // With its Animation removed, a copy never sets boosterPackAnimation, so UpdateAnimation
        // belongs to the main object.
        DestroyImmediate(transform.FindChild("Content").GetComponent<Animation>());
    }

    public void CreateStacks(BoosterPackObject boosterPackObjectResource, int numberOfPacks = -1)
    {
        // With a positive pack count, the tier is the last entry whose MinBoosterPacks fits it.
        // Otherwise the tier is left default and the copy count comes from the last tier.
        var boosterPackStacksSettings = numberOfPacks.IsPositive() ? boosterPackStacks.List.FindLast(delegate (BoosterPackStacks b) { return b.MinBoosterPacks <= numberOfPacks; }) : default(BoosterPackStacks);
        // Minus one because the main object itself is the front stack: a tier of 3 stacks yields 2
        // copies.
        var numberOfStacks = (numberOfPacks.IsPositive() ? boosterPackStacksSettings.NumberOfStacks : boosterPackStacks.List.Last().NumberOfStacks) - 1;

        boosterPackStacksObjects = new List<BoosterPackObject>();

        var holder = transform.FindChild("Content/BoosterPackStacks");

        while (boosterPackStacksObjects.Count < numberOfStacks)
        {
            // Copies are numbered from 1 because the main object takes position 0.
            var stackIndex = boosterPackStacksObjects.Count + 1;

            if (!numberOfPacks.IsPositive())
            {
                // Without a pack count, each copy uses the first tier with more stacks than its
                // index, so copy 1 takes the first tier with at least 2 stacks.
                boosterPackStacksSettings = boosterPackStacks.List.Find(delegate (BoosterPackStacks b) { return b.NumberOfStacks > stackIndex; });
            }

            // Only the backmost copy receives the tier's shadow object.
            var lastStack = stackIndex.Equals(numberOfStacks);

            var boosterPackStackObject = this.InstantiateUIObject(boosterPackObjectResource, holder, (boosterPackStacksObjects.Count).FormatId("BoosterPackStack"), delegate (BoosterPackObject o) { o.InitializeStack(stackIndex, lastStack ? boosterPackStacksSettings.ShadowObject : default(GameObject)); });
            // The offset grows with the index: with the default (10.5, -14, 50), copy 2 sits at
            // (21, -28, 100).
            boosterPackStackObject.transform.localPosition = boosterPackStacksSettings.PositionOffsetPerStack * stackIndex;

            boosterPackStacksObjects.Add(boosterPackStackObject);
        }
    }

    void CreateCards()
    {
        var boosterPackCardObjectResource = Resources.Load<BoosterPackCardObject>("Prefabs/Objects/BoosterPackCardObject");

        while (boosterPackCards.Count < maxCards)
        {
            // Each card is initialized with its index and the transform settings at that index.
            var boosterPackCard = this.InstantiateUIObject(boosterPackCardObjectResource, cardHolder, (boosterPackCards.Count).FormatId("BoosterPackCard"), delegate (BoosterPackCardObject i) { i.Initialize(boosterPackCards.Count, true, boosterPackCardTransformSettings[boosterPackCards.Count]); });
            boosterPackCards.Add(boosterPackCard);
        }
    }

    /// <summary>
    /// Stores the tier index for SelectBoosterPack and uses the tier's pack count as the amount.
    /// </summary>
    public void UpdateObject(BoosterPackSettings boosterPackSettings, BoosterPackTier boosterPackTier, int tierIndex, bool isStackObject = default(bool), int numberOfStacks = -1, int currentStack = -1)
    {
        this.tierIndex = tierIndex;

        UpdateObject(boosterPackSettings, boosterPackTier.NumberOfPacks, isStackObject, numberOfStacks, currentStack);
    }

    public void UpdateObject(BoosterPackSettings boosterPackSettings, int amount = 1, bool isStackObject = default(bool), int numberOfStacks = -1, int currentStack = -1)
    {
        // Example: with tiers at MinBoosterPacks 1, 5 and 10 listed in that order, an amount of 7
        // selects the 5 tier.
        var stackSettings = boosterPackStacks.List.FindLast(delegate (BoosterPackStacks b) { return b.MinBoosterPacks <= amount; });

        // The main object is always enabled. A copy is enabled only while currentStack <=
        // numberOfStacks, so a copy with currentStack 4 in a 3-stack tier is disabled and skips
        // all recolouring.
        if (!isStackObject || currentStack <= numberOfStacks)
        {
            Enable();

            if (shadowGameObject.Exists())
            {
                // A copy shows its shadow only when it is the backmost stack. On the main object
                // the defaults of -1 make the equality hold, so its shadow shows when the tier's
                // stack count IsSingular.
                if (isStackObject || stackSettings.NumberOfStacks.IsSingular())
                {
                    shadowGameObject.SetActive(currentStack.Equals(numberOfStacks));
                }
            }
        }
        else
        {
            Disable();

            return;
        }

        // Stored first because UpdateCardBoxObject reads DisplayName from this field and
        // UpdateCards reads NumberOfCards.
        this.boosterPackSettings = boosterPackSettings;

        var boosterPackPreset = boosterPackSettings.BoosterPackPreset;

        UpdateCardBoxObject(boosterPackPreset, amount, isStackObject);

        if (!isStackObject)
        {
            UpdateCards(boosterPackPreset);
            HandleItemPreview(boosterPackSettings, boosterPackPreset);

            if (boosterPackStacksObjects.IsFilled())
            {
                // Copies get amount 1 and currentStack IndexOf + 2, because the main object is
                // stack 1. With 4 copies and a 3-stack tier, copies become stacks 2 to 5, and the
                // last two disable themselves.
                boosterPackStacksObjects.HandleAction(delegate (BoosterPackObject s) { s.UpdateObject(boosterPackSettings, 1, true, stackSettings.NumberOfStacks, boosterPackStacksObjects.IndexOf(s) + 2); });
            }

            positionOffset = stackSettings.PositionOffsetStack;

            // The position is rebuilt from basePosition, so repeated updates do not stack offsets.
            transform.localPosition = basePosition + positionOffset;
        }
    }

    public void SetPositionOffset()
    {
        // Adds on top of the current position, so every call moves the box by the offset again.
        transform.localPosition += positionOffset;
    }

    /* Update the CardBox accordingly to the given settings */
    void UpdateCardBoxObject(BoosterPackPreset boosterPackPreset, int amount = 1, bool isStackObject = default(bool))
    {
        var cardBoxObject = boosterPackPreset.CardBoxObject;
        var cardBoxObjectFilter = cardBoxObject.GetComponent<MeshFilter>();

        if (cardBoxObjectFilter.Exists())
        {
            cardBoxFilter.sharedMesh = cardBoxObjectFilter.sharedMesh;
        }

        // The shading multiplier is 1 for the main object and falls by shadePerStack for each
        // stack index on copies.
        var extraShade = isStackObject ? 1.0f - shadePerStack * stackIndex : 1.0f;

        cardBoxTextMaterial.color = boosterPackPreset.CardBoxTextColor.MultiplyColor(extraShade);
        cardBoxPatternMaterial.color = boosterPackPreset.CardBoxPatternColor.MultiplyColor(extraShade);

        // Front materials from index 2 on are coloured from CardBoxColors shifted by two, so
        // CardBoxColors[0] goes to material 2. Indexes 0 and 1 are the default pattern and text
        // slots.
        for (var i = 2; i < cardBoxFrontMaterials.Length; i++)
        {
            cardBoxFrontMaterials[i].color = boosterPackPreset.CardBoxColors[i - 2].MultiplyColor(extraShade);
        }

        // Back materials map one to one onto CardBoxBackColors.
        for (var i = 0; i < cardBoxBackMaterials.Length; i++)
        {
            cardBoxBackMaterials[i].color = boosterPackPreset.CardBoxBackColors[i].MultiplyColor(extraShade);
        }

        if (!isStackObject)
        {
            cardBoxTitleLabel.text = boosterPackSettings.DisplayName;
            cardBoxTitleLabel.color = boosterPackPreset.CardBoxBannerTextColor;

            cardBoxAmountBackground.color = boosterPackPreset.CardBoxAmountBackgroundColor;
            cardBoxAmountShadow.color = boosterPackPreset.CardBoxAmountShadowColor;

            var amountCropped = amount.Max(99);

            // The label is written only for positive amounts, and "+" is added above 99. Otherwise
            // it keeps its previous text.
            if (amount.IsPositive()) { cardBoxAmountLabel.text = string.Format("{0}{1}", amountCropped, amount > 99 ? "+" : string.Empty); }

            // The badge grows 16 per digit: a two-digit amount gives 46 + 32 = 78.
            var symbolSize = 46 + (amountCropped.ToString().Length * 16);

            cardBoxAmountBackground.SetDimensions(symbolSize, symbolSize);
            cardBoxAmountShadow.SetDimensions(symbolSize, symbolSize);
            // The badge appears only when the box stands for more than one pack.
            cardBoxAmountObject.SetActive(amount > 1);
        }

        // The back mesh comes from the child named "back" of the preset's card box object.
        UpdateCardBoxBackObject(cardBoxObject.transform.FindChild("back"), boosterPackPreset);
    }

    public void UpdateAnimation(bool isActive = false)
    {
        // When inactive, the animation is stopped and the Content transform is reset through
        // ResetLocal, so the box returns to its rest pose.
        boosterPackAnimation.enabled = isActive;

        if (isActive)
        {
            if (!boosterPackAnimation.isPlaying)
            {
                boosterPackAnimation.Play();
            }
        }
        else
        {
            if (boosterPackAnimation.isPlaying)
            {
                boosterPackAnimation.Stop();
            }

            boosterPackAnimation.transform.ResetLocal();
        }
    }

    void HandleItemPreview(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset)
    {
        // Stops the previous load so its callback cannot overwrite the preview for the new pack.
        if (isLoading.Exists()) { StopCoroutine(isLoading); }

        // Reset even without a preview so an item from a previous pack is cleared.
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

    /* Update the CardBox accordingly to the given settings */
    public void UpdateCardBoxBackObject(Transform backObject, BoosterPackPreset boosterPackPreset)
    {
        var cardBoxObjectFilter = backObject.GetComponent<MeshFilter>();

        if (cardBoxObjectFilter.Exists())
        {
            cardBoxBackFilter.sharedMesh = cardBoxObjectFilter.sharedMesh;
        }
    }

    public void UpdateCards(BoosterPackPreset boosterPackPreset)
    {
        // Cards past the pack's NumberOfCards are disabled: with 5 cards and maxCards 10, cards 0
        // to 4 update and 5 to 9 hide. Cards use default arguments, so shading is on and their own
        // preview is off.
        for (var i = 0; i < boosterPackCards.Count; i++)
        {
            if (boosterPackSettings.NumberOfCards > i)
            {
                boosterPackCards[i].UpdateObject(boosterPackSettings, boosterPackPreset, i);
            }
            else
            {
                boosterPackCards[i].Disable();
            }
        }
    }

    public void OpenBoosterPack()
    {
        UIManager.Instance.Set<BoosterPackPopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
        // OpenPack runs inside this callback, and its result is shown in the popup together with
        // the pack's settings and preset.
        UIManager.Instance.HandleAction<BoosterPackPopup>(delegate (BoosterPackPopup b) { b.UpdateInformation(boosterPackSettings, boosterPackSettings.BoosterPackPreset, boosterPackSettings.OpenPack()); });

        // The linked store content, if any, is refreshed after the pack is opened.
        if (linkedContent.Exists()) { linkedContent.UpdateContent(); }
    }

    /// <summary>
    /// The cast requires linkedContent to be a StorePurchaseTabContent; the stored tierIndex and
    /// this object are passed along.
    /// </summary>
    public void SelectBoosterPack()
    {
        ((StorePurchaseTabContent)linkedContent).UpdateInformation(boosterPackSettings, tierIndex, true, this);
    }

    public void Clean()
    {
        // Removes the collider, rigidbody and UIEventTrigger at once, so this object no longer
        // carries them.
        DestroyImmediate(gameObject.GetComponent<BoxCollider>());
        DestroyImmediate(gameObject.GetComponent<Rigidbody>());
        DestroyImmediate(gameObject.GetComponent<UIEventTrigger>());
    }
    #endregion
}
