using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shell;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The window every window view model is shown in: its content is the view model (drawn by the
/// template in Views.xaml), its title the view model's title; it closes when the view model raises
/// CloseTrigger, and on Escape where the view model allows it.
/// </summary>
public sealed class ShellWindow : Window
{
    ShellWindow(WindowViewModel viewModel)
    {
        DataContext = viewModel;
        Content = viewModel;
        Width = 900;
        Height = 600;
        SetBinding(TitleProperty, new Binding(nameof(WindowViewModel.WindowTitle)));
        TaskbarItemInfo = new TaskbarItemInfo();
        BindingOperations.SetBinding(TaskbarItemInfo, TaskbarItemInfo.ProgressStateProperty,
                                     new Binding(nameof(WindowViewModel.TaskBarProgressState)) { Source = viewModel });

        PropertyChangedEventHandler closeOnTrigger = (_, args) =>
        {
            if (args.PropertyName == nameof(WindowViewModel.CloseTrigger) && viewModel.CloseTrigger) Close();
        };
        viewModel.PropertyChanged += closeOnTrigger;
        Closed += (_, _) => viewModel.PropertyChanged -= closeOnTrigger;
        PreviewKeyDown += (_, args) =>
        {
            if (args.Key == Key.Escape && viewModel.EscapeClosesWindow)
            {
                args.Handled = true;
                Close();
            }
        };

        var main = Application.Current?.MainWindow;
        if (main is not null && main.IsVisible)
        {
            Owner = main;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }

    public static ShellWindow Show(WindowViewModel viewModel)
    {
        var window = new ShellWindow(viewModel);
        window.Show();
        return window;
    }

    public static void ShowDialog(WindowViewModel viewModel) => new ShellWindow(viewModel).ShowDialog();
}
