/*
 * Dialog that asks for a bookmark description and puts focus in the text box on load. OK copies
 * the text into BookmarkDescription and returns true; Cancel returns false and leaves the
 * description unset.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SumatraPdf.Net.MediaPlayer
{
  /// <summary>
  /// Interaction logic for BookmarkCaption.xaml
  /// </summary>
  public partial class BookmarkCaption : Window
  {
    public BookmarkCaption()
    {
      InitializeComponent();
    }

    private void OnOKClick(object sender, RoutedEventArgs e)
    {
      BookmarkDescription = bookmarkValue.Text;
      this.DialogResult = true;
      Close();
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      Close();
    }

    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
      bookmarkValue.Focus();
    }

    public string BookmarkDescription { get; set; }
  }
}
