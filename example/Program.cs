using System;
using Othello.Main;
using PlatformStandIn;
using Xamarin.Forms;

// The platform services must be installed before App builds its pages.
PhonePlatform.Install();
foreach (var element in PhonePlatform.Visible(new App().MainPage))
    if (element is Label label)
        Console.WriteLine(label.Text);
    else if (element is Button button)
        Console.WriteLine($"[{button.Text}]");
