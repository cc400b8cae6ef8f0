// A stand-in for the Unity engine: only the members that the game's scripts call.
// Scenes and the quit are not rebuilt: LoadScene and Quit write what the engine was told.
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class GameObject
    {
        // The stand-in has no parents, so an object is in the hierarchy when it is active.
        public bool activeInHierarchy = true;

        public void SetActive(bool value)
        {
            activeInHierarchy = value;
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject = new GameObject();

        public void Invoke(string methodName, float time)
        {
            Thread.Sleep((int)(time * 1000));
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(this, null);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            System.Console.WriteLine("Application.Quit");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            System.Console.WriteLine("SceneManager.LoadScene " + sceneBuildIndex);
        }
    }
}
