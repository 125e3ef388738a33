/*
 * Creates one view model, makes it the window's data context, and starts its asynchronous load
 * once the window has loaded.
 */
using System.Windows;
using SvgAssetExplorer.ViewModels;

namespace SvgAssetExplorer;

public partial class MainWindow : Window
{
    private readonly MainWindowViewModel viewModel = new();

    public MainWindow()
    {
        InitializeComponent();
        DataContext = viewModel;
        Loaded += async (_, _) => await viewModel.LoadAsync();
    }
}
