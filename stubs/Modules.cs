// A plain stand-in for the engine's UI, scene manager and ad service; an ad's result comes by End.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Unkept objects go at once and the scene is built during this call, unlike Unity, which
        /// finishes the load on the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            Engine.objects.RemoveAll(o => !o.kept);
            Engine.scenes[index]();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowOptions showing;

        public static bool IsReady(string placement) => showing == null;

        public static void Show(string placement, ShowOptions options)
        {
            showing = options;
            Console.WriteLine($"ad {placement} shows");
        }

        public static void End(ShowResult result)
        {
            var options = showing;
            showing = null;
            options?.resultCallback?.Invoke(result);
        }
    }
}
