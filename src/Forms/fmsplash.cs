/*
 * Shows a splash window that runs the application's initialization delegate asynchronously once
 * the window has loaded, and closes itself when that work ends. The constructor stores the
 * instance in a static field, so ShowProgressMessage can post text to it from any thread through
 * its dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Print;
using System.Threading;
using Prideno.Source.Utility.Animation;
using System.Windows.Threading;

namespace Prideno.Source.Forms
{
  public partial class FmSplash : Window
  {
    public FmSplash()
    {
      InitializeComponent();
      lbName.Content = App.ApplicationName;
      Loaded += FmSplash_Loaded;
      m_splash = this;
    }

    public void ShowProgressAnimation()
    {
      DecodeStringAnimation animation = new DecodeStringAnimation(App.ApplicationName, null, new Duration(TimeSpan.FromSeconds(1.0)));
      this.lbName.BeginAnimation(ContentControl.ContentProperty, animation);
    }

    public static void ShowProgressMessage(String message)
    {
      // Before any splash has been constructed, messages are silently dropped.
      if (Splash != null) 
      {
        // Posting at Render priority keeps the caller from blocking and runs the label update on
        // the window's own thread.
        Splash.Dispatcher.BeginInvoke(DispatcherPriority.Render,
          new SendOrPostCallback(delegate { Splash.lbProgressMessage.Content = message; }), null);
      }
    }

    void FmSplash_Loaded(object sender, RoutedEventArgs e)
    {
      // Do initialization as soon as the window is shown
      IAsyncResult result = null;
      // The callback runs when initialization completes, on the delegate's worker side, so the
      // close is marshalled back to the window's dispatcher.
      AsyncCallback callback = delegate(IAsyncResult ar)
      {
        try
        {
          // Exceptions raised by initialization are swallowed here, and the splash closes either
          // way.
          App.Current.ApplicationInitialize.EndInvoke(result);
        }
        catch
        {
        }
        // Shutdown splash window (on the GUI thread)
        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Invoker(delegate{
          Close();
        }));
      };
      result = App.Current.ApplicationInitialize.BeginInvoke(this, callback, null);
    }

    public static FmSplash Splash
    {
      get { return m_splash; }
    }

    private static FmSplash m_splash;
  }
}
