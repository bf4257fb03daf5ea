// Stand-in for the phone platform that hosts Xamarin.Forms (renderers, main loop), not served here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PlatformStandIn
{
    public static class PhonePlatform
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public static void Install()
        {
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, Services>();
            DependencyService.RegisterSingleton(DispatchProxy.Create<ISystemResourcesProvider, Services>());
        }

        public static bool RunUntil(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(5);
            while (!done())
                if (DateTime.Now > end)
                    return false;
                else if (queue.TryTake(out var action, 20))
                    action();
            return true;
        }

        static void StartTimer(TimeSpan interval, Func<bool> callback) =>
            Task.Delay(interval).ContinueWith(task => queue.Add(() => { if (callback()) StartTimer(interval, callback); }));

        public static IEnumerable<Element> Visible(Element element) =>
            element is VisualElement view && !view.IsVisible ? Enumerable.Empty<Element>()
                : new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Visible));

        public static void Tap(Element element)
        {
            while (element is View view && !(view is Button) && view.GestureRecognizers.Count == 0)
                element = element.Parent;
            foreach (var tap in ((View)element).GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped((View)element);
            (element as IButtonController)?.SendClicked();
        }

        class Services : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    // Always reports being on the main thread.
                    case "get_IsInvokeRequired": return false;
                    // The theme is fixed to Light, whatever the device setting.
                    case "get_RequestedTheme": return OSAppTheme.Light;
                    case "GetSystemResources": return new ResourceDictionary();
                    // Unlike a phone's main loop, this queue runs its work, timer callbacks
                    // included, only while RunUntil polls it.
                    case "BeginInvokeOnMainThread": queue.Add((Action)args[0]); return null;
                    case "CreateTicker": return new TimerTicker();
                    case "GetAssemblies": return AppDomain.CurrentDomain.GetAssemblies();
                    // Named font sizes come from the enum value alone, ignoring the element type
                    // and the platform.
                    case "GetNamedSize": return 10.0 + 2 * (int)args[0];
                    case "StartTimer": StartTimer((TimeSpan)args[0], (Func<bool>)args[1]); return null;
                    default: throw new NotSupportedException(method.Name);
                }
            }
        }

        class TimerTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(state => queue.Add(() => SendSignals()), null, 0, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }
    }
}
