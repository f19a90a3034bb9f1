/*
 * Declares the lifecycle contract for navigable views: appearing and disappearing hooks, rotation
 * and disappearance flags, visibility, width and the view model. INavigationHeaderView is a
 * separate contract for header back and menu commands.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    public interface INavigationObject
    {
        void OnAppearing();
        void OnDisappearing();
        bool CanRotate { get; set; }
        bool CanDisappear { get; set; }
        string Title { get; set; }
    }

    /// <summary>
    /// TViewModel is covariant, so an INavigationView&lt;X&gt; can stand where
    /// INavigationView&lt;BindableObject&gt; is expected when X derives from BindableObject, as
    /// INavigationViewModel.View requires.
    /// </summary>
    public interface INavigationView<out TViewModel> : INavigationObject
        where TViewModel : class
    {
        bool IsVisible { get; set; }
        bool DidInit { get; set; }
        double WidthRequest { get; set; }
        event EventHandler OnWillDisappear;
        event EventHandler OnWillAppear;
        TViewModel ViewModel { get; }
    }

    public interface INavigationHeaderView
    {
        ICommand BackCommand { get; set; }
        ICommand MenuCommand { get; set; }
        bool IsMenuVisible { get; set; }
        string Title { get; set; }
    }
}
