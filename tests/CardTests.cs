/*
 * Tests the card control through the same container path the example program uses: catalog lookup,
 * then the factory keyed by the info's Type, then the suite keyed by the card type. Each test
 * builds fresh cards. Only the container, the default asset names and the default identifier are
 * shared. The helpers read the suite that AppliedSkin last recorded on a part and assert its type
 * before they take asset names from it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using ButtonControl;
using CardControl;
using Common;
using Common._3dpControl;
using Common.Serialize.Define;
using ImageControl;
using OwnBuilt.UI;
using UICommon._3dpControl;
using UICommon._3dpControl.ControlTransition;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Control = CardControl.CardControl;

/// <summary>
/// One test a job of ../shared/jobs.md, joined as the example program joins them.
/// </summary>
public class CardTests
{
    private static readonly IContainer Container = Registrar.Build(typeof(Control).Assembly);
    /// <summary>
    /// A new define holds the default asset names, which the expected skins are compared against.
    /// </summary>
    private static readonly CardSkinDefine Define = new CardSkinDefine();
    /// <summary>
    /// Parts skinned by the default skin are expected to carry this identifier.
    /// </summary>
    private static readonly string Identifier = new CardSkinSuite().DefaultIdentifier;

    private static Control NewCard() =>
        (Control)Container.ResolveKeyed<IControlFactory>(Container.ResolveKeyed<IControlInfo>("CardControlInfo").Type).Create();

    /// <summary>
    /// Null when the part was never skinned.
    /// </summary>
    private static SkinSuiteBase Skin(Common.Serialize.Control part) => part.gameObject.GetComponent<AppliedSkin>()?.Suite;

    private static string Asset(Common.Serialize.Control part)
    {
        var suite = Assert.IsType<ImageSkinSuite>(Skin(part));
        Assert.Equal(Identifier, suite.DefaultIdentifier);
        return suite.ImageSkinDefine.AssetName;
    }

    private static string[] Assets(Common.Serialize.Control part)
    {
        var suite = Assert.IsType<ButtonSkinSuite>(Skin(part));
        var define = suite.ButtonSkinDefine;
        // The identifier comes first, then the four states. A suite that sets none of them
        // compares equal to new string[5].
        return new[] { suite.DefaultIdentifier, define.Normal, define.Highlight, define.Pressed, define.Disable };
    }

    /// <summary>
    /// Only the named parts are mounted; the toggle parts always are.
    /// </summary>
    private static void AssertMounted(Control card, params string[] parts)
    {
        // Here == binds tighter than ||, so a part whose name starts with "Toggle" always passes.
        // Any other part must be non-null exactly when it is named: in BigImage, CornerImage is
        // unnamed and must be null.
        foreach (var property in typeof(Control).GetProperties())
            if (typeof(Common.Serialize.Control).IsAssignableFrom(property.PropertyType))
                Assert.True(property.Name.StartsWith("Toggle") || Array.IndexOf(parts, property.Name) >= 0 == (property.GetValue(card) != null), property.Name);
    }

    [Fact]
    public void CatalogFindsTheCardAndItsRegistrationsJoin()
    {
        var info = Container.ResolveKeyed<IControlInfo>("CardControlInfo");
        var catalog = info.GetType().GetCustomAttribute<ControlCatalogAttribute>();
        Assert.Equal("Control/Other", $"{catalog.Type}/{catalog.controlType}");
        Assert.Equal(("卡片", "卡片控件", "CardControl", "ImageControl"), (info.ControlName, info.Tooltip, info.Type, info.ThumbnailTexture.name));
        Assert.IsType<CardControlFactory>(Container.ResolveKeyed<IControlFactory>(info.Type));
        Assert.IsType<CardSkinSuite>(Container.ResolveKeyed<SkinSuiteBase>(typeof(Control)));
    }

    [Fact]
    public void CreatedCardHasItsStylePartsIsSelectedAndHasBordersOf4()
    {
        var card = NewCard();

        // A new card is expected in Audio, the first Style value, so all eight of its parts are
        // expected to be mounted.
        AssertMounted(card, "Image", "RightImage", "LeftButton", "RightButton", "Title", "RightBg", "DownloadButton", "CornerImage");
        // Assert.Same checks that each part lives on the very object CardUtils finds by name.
        Assert.Same(CardUtils.GetToggleTarget(card.gameObject), card.ToggleTarget.gameObject);
        Assert.Same(CardUtils.GetToggleCheckmark(card.gameObject), card.ToggleCheckmark.gameObject);
        Assert.Same(CardUtils.GetRightImage(card.gameObject), card.RightImage.gameObject);
        Assert.True(card.IsSelected);
        Assert.Equal(new[] { 4f, 4f, 4f, 4f }, new[] { card.LeftBorder, card.RightBorder, card.TopBorder, card.BotBorder });
    }

    [Fact]
    public void DefaultSkinLandsOnTheToggleAndTheAudioParts()
    {
        var card = NewCard();
        Container.ResolveKeyed<SkinSuiteBase>(typeof(Control)).ApplyNewSkin(card.gameObject);

        // ApplyNewSkin records its suite before OnApply runs, and AppliedSkin keeps only the last
        // suite. So a suite registered on the root during OnApply replaces the card suite's
        // record. The test expects that suite to be the selectable one.
        var selectable = Assert.IsType<SelectableSkinSuite>(card.gameObject.GetComponent<AppliedSkin>().Suite);
        Assert.Same(card.ControlSelectable, selectable.Selectable);
        // The toggle's Pressed state is expected to use the Selected asset.
        Assert.Equal((Define.Highlight, Define.Selected, Define.Disable), (selectable.Highlight, selectable.Pressed, selectable.Disable));
        Assert.Equal(new[] { Define.Selected, Define.Normal, Define.Corner },
            new[] { Asset(card.ToggleCheckmark), Asset(card.ToggleTarget), Asset(card.CornerImage) });
        Assert.Equal(new string[5], Assets(card.LeftButton));
        // Assert.Same on the suites means both buttons are expected to share one suite instance.
        Assert.Same(Skin(card.LeftButton), Skin(card.RightButton));
        // The download button uses a single asset for all four states.
        Assert.Equal(new[] { Identifier, Define.Download, Define.Download, Define.Download, Define.Download }, Assets(card.DownloadButton));
        Assert.Null(Skin(card.Title));
    }

    [Fact]
    public void StyleMountsOnlyItsPartsAndSkinsThemAfresh()
    {
        var card = NewCard();
        var title = new[] { Identifier, Define.TitleNormal, Define.TitleHighlight, Define.TitleSelected, Define.TitleDisable };

        // After the style change, Title is expected to be skinned with the title assets, though it
        // had no skin under Audio.
        card.Style = Card.Style.Resources;
        AssertMounted(card, "Image", "LeftButton", "RightButton", "Title", "CornerImage");
        Assert.Equal(title, Assets(card.Title));
        Assert.Equal(Define.Corner, Asset(card.CornerImage));
        Assert.Null(CardUtils.GetDownloadButton(card.gameObject));

        card.Style = Card.Style.BigImage;
        AssertMounted(card, "Image", "Title");
        Assert.Equal(title, Assets(card.Title));
        Assert.Null(CardUtils.GetCorner(card.gameObject));

        var image = card.Image;
        // Setting the style it already has must keep the same Image part rather than remount it.
        card.Style = Card.Style.BigImage;
        Assert.Same(image, card.Image);

        // 3 lies past the three styles.
        Assert.Throws<ArgumentOutOfRangeException>(() => card.Style = (Card.Style)3);
    }

    [Fact]
    public void SelectionRaisesOnValueChangedAndAGroupKeepsOneSelected()
    {
        var first = NewCard();
        var second = NewCard();
        var changes = new List<bool>();
        first.OnValueChanged.AddListener(changes.Add);
        // The card starts selected, so this records false first.
        first.IsSelected = false;

        var group = new ToggleGroup();
        first.SetToggleGroup(group);
        second.SetToggleGroup(group);
        first.IsSelected = true;
        Assert.False(second.IsSelected);
        second.IsSelected = true;
        // The expected list, traced: false comes from deselecting first. Second joins while
        // selected, and first is already off, so nothing is raised. Selecting first adds true and
        // deselects second. Selecting second deselects first, which adds false.
        Assert.Equal(new[] { false, true, false }, changes);
    }

    [Fact]
    public void EachBorderMovesTheBackgroundEdgeOnItsOwnSide()
    {
        var card = NewCard();
        card.LeftBorder = 1;
        card.RightBorder = 2;
        card.TopBorder = 3;
        card.BotBorder = 5;

        var background = card.ToggleTarget.gameObject.GetComponent<RectTransform>();
        // Left and bottom are negated into offsetMin, so 1 and 5 give (-1, -5). Right and top go
        // into offsetMax as they are: (2, 3).
        Assert.Equal("(-1, -5) (2, 3)", $"{background.offsetMin} {background.offsetMax}");
    }
}
