// Stand-in for the UI framework that loads the card control, which can't be had here: only the
// members that the card control calls, in the namespaces that its usings name, and the host's call
// that registers the [Register] classes. Nothing is drawn: applying a skin records the suite on
// the object it was applied to, for the host to read.
using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using Common._3dpControl;
using Common.Serialize;
using Common.Serialize.Define;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace OwnBuilt.UI
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(Type service, object key)
        {
            Service = service;
            Key = key;
        }

        public Type Service { get; }
        public object Key { get; }
    }

    public static class Registrar
    {
        /// <summary>
        /// Registers each class of the assembly under the service and key of its [Register].
        /// </summary>
        public static IContainer Build(Assembly assembly)
        {
            var builder = new ContainerBuilder();
            foreach (var type in assembly.GetTypes())
                foreach (var register in type.GetCustomAttributes<RegisterAttribute>())
                    builder.RegisterType(type).Keyed(register.Key, register.Service);
            return builder.Build();
        }
    }
}

namespace Common
{
    public interface IControlInfo
    {
        string Type { get; }
        Texture2D ThumbnailTexture { get; }
        string Tooltip { get; }
        string ControlName { get; }
    }

    /// <summary>
    /// The group of the host's control catalog that a control shows in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ControlCatalogAttribute : Attribute
    {
        public enum CatalogType { Control }
        public enum ControlType { Other }

        public CatalogType Type { get; set; }
        public ControlType controlType { get; set; }
    }

    public static class ResourceLoader
    {
        /// <summary>
        /// A blank placeholder named after the control: there is no art here.
        /// </summary>
        public static Texture2D GetThumbnail(string controlType) => new Texture2D { name = controlType };
    }
}

namespace Common._3dpControl
{
    public interface IControl
    {
    }

    public interface IControlFactory
    {
        IControl Create();
        IControl Mount(GameObject controlTemplate);
    }
}

namespace Common.Serialize
{
    public abstract class Control : MonoBehaviour, IControl
    {
        protected virtual void OnAwake()
        {
        }

        internal void Initialize() => OnAwake();
    }
}

namespace Common.Serialize.Define
{
    /// <summary>
    /// The skin suite last applied to the object it sits on.
    /// </summary>
    public class AppliedSkin : MonoBehaviour
    {
        public UICommon._3dpControl.SkinSuiteBase Suite { get; set; }
    }
}

namespace UICommon._3dpControl
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Adds the control and runs its OnAwake.
        /// </summary>
        public static T AddComponentAndInitialize<T>(this GameObject gameObject) where T : Control, new()
        {
            var control = gameObject.AddComponent<T>();
            control.Initialize();
            return control;
        }

        /// <summary>
        /// Mounts a control of type T on the object and hands it back.
        /// </summary>
        public static T Mount<T>(this GameObject gameObject) where T : Control, new() =>
            gameObject.AddComponentAndInitialize<T>();
    }

    public abstract class SkinSuiteBase
    {
        public virtual string DefaultIdentifier { get; set; }

        public void ApplyNewSkin(GameObject target)
        {
            (target.GetComponent<AppliedSkin>() ?? target.AddComponent<AppliedSkin>()).Suite = this;
            OnApply(target);
        }

        protected virtual void OnApply(GameObject target)
        {
        }

        protected void RegisterAsSkin(GameObject target, SkinSuiteBase suite) => suite.ApplyNewSkin(target);

        protected void RegisterAsSkin(IEnumerable<GameObject> targets, SkinSuiteBase suite)
        {
            foreach (var target in targets)
                RegisterAsSkin(target, suite);
        }
    }
}

namespace UICommon._3dpControl.ControlTransition
{
    /// <summary>
    /// The toggle's states, which a SelectableSkinSuite skins.
    /// </summary>
    public class ControlSelectable
    {
        public ControlSelectable(Toggle toggle) => Toggle = toggle;

        public Toggle Toggle { get; }
    }

    public class SelectableSkinSuite : UICommon._3dpControl.SkinSuiteBase
    {
        public SelectableSkinSuite(ControlSelectable selectable) => Selectable = selectable;

        [JsonIgnore]
        public ControlSelectable Selectable { get; }
        public string Highlight { get; set; }
        public string Pressed { get; set; }
        public string Disable { get; set; }
    }
}

namespace UICommon.Inspector
{
    /// <summary>
    /// The label that the host's inspector shows for a property it lets a person edit.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InspectorLabelAttribute : Attribute
    {
        public InspectorLabelAttribute(string label) => Label = label;

        public string Label { get; }
    }
}

namespace UICommon.Serialize
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultValueClassAttribute : Attribute
    {
    }
}

namespace ImageControl
{
    public class ImageControl : Control
    {
    }

    public class ImageSkinSuite : UICommon._3dpControl.SkinSuiteBase
    {
        public ImageSkinDefine ImageSkinDefine { get; set; } = new ImageSkinDefine();
    }

    public class ImageSkinDefine
    {
        public string AssetName { get; set; }
    }
}

namespace ButtonControl
{
    public class ButtonControl : Control
    {
    }

    public class ButtonSkinSuite : UICommon._3dpControl.SkinSuiteBase
    {
        public ButtonSkinDefine ButtonSkinDefine { get; set; } = new ButtonSkinDefine();
    }

    public class ButtonSkinDefine
    {
        public string Normal { get; set; }
        public string Highlight { get; set; }
        public string Pressed { get; set; }
        public string Disable { get; set; }
    }
}
