/*
 * Builds card controls: Create makes a fresh template with CardCreator and hands it to Mount,
 * which attaches CardControl, its toggle images and its style's sub-controls to the template.
 */
using ImageControl;
using Autofac;
using Common._3dpControl;
using UICommon._3dpControl;
using OwnBuilt.UI;
using UnityEngine;

namespace CardControl
{
    [Register(typeof(IControlFactory), "CardControl")]
    public class CardControlFactory : IControlFactory
    {
        /// <inheritdoc />
        public IControl Create()
        {
            var creator = new CardCreator();
            var template = creator.Create();
            return Mount(template);
        }

        /// <inheritdoc />
        public IControl Mount(GameObject controlTemplate)
        {
            var toggleTarget = CardUtils.GetToggleTarget(controlTemplate).Mount<ImageControl.ImageControl>();
            var toggleCheckmark = CardUtils.GetToggleCheckmark(controlTemplate).Mount<ImageControl.ImageControl>();
            var cardControl = controlTemplate.AddComponentAndInitialize<CardControl>();
            cardControl.ToggleTarget = toggleTarget;
            cardControl.ToggleCheckmark = toggleCheckmark;
            // Forced because the template already carries a style, so assigning Style would return
            // early and mount nothing.
            cardControl.ApplyStyleForce();
            return cardControl;
        }
    }
}
