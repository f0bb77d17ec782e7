// The host's part: finds the card control in the catalog, creates two cards through its factory,
// skins them, puts them into one toggle group, edits the first card's properties from the
// arguments (Name=Value) as an inspector would, and prints both cards.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autofac;
using Common;
using Common._3dpControl;
using Common.Serialize;
using Common.Serialize.Define;
using Newtonsoft.Json;
using OwnBuilt.UI;
using UICommon._3dpControl;
using UICommon.Inspector;
using UnityEngine;
using UnityEngine.UI;
using Card = CardControl.CardControl;

// Registrar.Build registers each class of the card's assembly under the service and key of its
// [Register] attribute. Every later lookup in this program goes through this container by key.
var container = Registrar.Build(typeof(Card).Assembly);
var info = container.ResolveKeyed<IControlInfo>("CardControlInfo");
var catalog = info.GetType().GetCustomAttribute<ControlCatalogAttribute>();
Console.WriteLine($"Catalog {catalog.Type}/{catalog.controlType}: {info.ControlName} ({info.Tooltip}), " +
                  $"type {info.Type}, thumbnail {info.ThumbnailTexture.name}");

// The factory is keyed by the info's Type string. That string must equal the key the factory class
// was registered under, or this resolve throws.
var factory = container.ResolveKeyed<IControlFactory>(info.Type);
var group = new ToggleGroup();
var cards = new Card[2];
for (var i = 0; i < cards.Length; i++)
{
    var card = cards[i] = (Card)factory.Create();
    // Registrar registers with Autofac's default lifetime, so each resolve here builds a new suite
    // and the two cards get separate suite instances.
    container.ResolveKeyed<SkinSuiteBase>(typeof(Card)).ApplyNewSkin(card.gameObject);
    // The listener captures this per-iteration copy and not i. All iterations share one i, so a
    // lambda capturing it would read its final value, 2, and print "Card 3" for both cards.
    var number = i + 1;
    card.OnValueChanged.AddListener(on => Console.WriteLine($"Card {number} selected: {on}"));
    card.SetToggleGroup(group);
}

foreach (var argument in args)
{
    // A count of 2 keeps any later '=' inside the value: "A=b=c" gives "A" and "b=c". An argument
    // without '=' gives one element.
    var pair = argument.Split('=', 2);
    var property = typeof(Card).GetProperty(pair[0]);
    // An unknown name makes property null, and ?. sends that case to the same message as a
    // property without the label.
    if (property?.GetCustomAttribute<InspectorLabelAttribute>() == null)
    {
        Console.WriteLine($"{pair[0]} is no inspector property of the card.");
        continue;
    }
    // The value is null when the argument had no '='.
    var value = pair.ElementAtOrDefault(1);
    try
    {
        // Enums parse by member name or number. Other types convert with the invariant culture, so
        // "1.5" means one and a half on any machine. A null value makes both Enum.Parse and a
        // value-type conversion throw, and that lands in the catch below.
        property.SetValue(cards[0], property.PropertyType.IsEnum
            ? Enum.Parse(property.PropertyType, value)
            : Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
        Console.WriteLine($"Card 1: {property.Name} = {value}");
    }
    catch (Exception e)
    {
        // PropertyInfo.SetValue wraps an exception thrown by the setter in a
        // TargetInvocationException, so the inner message is shown when there is one.
        Console.WriteLine($"'{value}' doesn't fit {property.Name}: {(e.InnerException ?? e).Message}");
    }
}

for (var i = 0; i < cards.Length; i++)
{
    var card = cards[i];
    Console.WriteLine($"Card {i + 1}, skin {Skin(card.gameObject)}");
    foreach (var property in typeof(Card).GetProperties())
    {
        var label = property.GetCustomAttribute<InspectorLabelAttribute>();
        if (label != null)
            Console.WriteLine($"  {label.Label} {property.Name} = {property.GetValue(card)}");
    }
    // The border properties move this object's offsets. With borders of 4 on every side it prints
    // offsetMin (-4, -4) and offsetMax (4, 4).
    var background = card.ToggleTarget.gameObject.GetComponent<RectTransform>();
    Console.WriteLine($"  background offsetMin {background.offsetMin}, offsetMax {background.offsetMax}");
    // Only properties whose type derives from Control are listed here as parts. A part that the
    // current style lacks reads as null.
    foreach (var property in typeof(Card).GetProperties().Where(p => typeof(Control).IsAssignableFrom(p.PropertyType)))
    {
        var part = (Control)property.GetValue(card);
        Console.WriteLine(part == null
            ? $"  {property.Name}: not mounted"
            : $"  {property.Name}: on {part.gameObject.name}, skin {Skin(part.gameObject)}");
    }
}

static string Skin(GameObject target)
{
    var suite = target.GetComponent<AppliedSkin>()?.Suite;
    // An object that was never skinned has no AppliedSkin and prints "none". Json.NET writes the
    // suite's public properties, leaving out those marked JsonIgnore, such as the selectable
    // suite's Selectable.
    return suite == null ? "none" : $"{suite.GetType().Name} {JsonConvert.SerializeObject(suite)}";
}
