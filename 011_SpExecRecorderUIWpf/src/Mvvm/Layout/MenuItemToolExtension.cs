/*
 * Adds a chainable helper that ties a menu item's IsVisible to a predicate over an observed
 * object. The predicate is applied once immediately and again each time the object reports the
 * named property as changed; the same item is returned for chaining.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    public static class MenuItemToolExtension
    {
        public static MenuItemTool AttachIsVisibleToProperty<ObservedType, PropertyType, Tool>(this MenuItemTool commandTool,
                                               ObservedType observedObject,
                                               Expression<Func<ObservedType, PropertyType>> propertyExpression,
                                               Predicate<ObservedType> isVisible
                                               )
            where ObservedType : INotifyPropertyChanged
            where Tool : MenuItemTool
        {
            var propertyName = ObjectExtension.GetPropertyName(propertyExpression);
            observedObject.PropertyChanged += (sender, e) =>
                                   {
                                       if (e.PropertyName == propertyName)
                                       {
                                           // The handler is not detached here, so updates continue
                                           // for as long as the observed object raises events.
                                           commandTool.IsVisible = isVisible(observedObject);
                                       }
                                   };
            commandTool.IsVisible = isVisible(observedObject);
            return commandTool;
        }
    }
}
