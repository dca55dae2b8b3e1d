// Stand-in for Unity's Sprite, SpriteRenderer, Material, AudioSource and AudioClip. A sprite is a
// named blank, a clip a silent blank with a length; the audio device is not there, so playing prints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Material : Object
    {
        private readonly SortedSet<string> keywords = new();

        public string[] shaderKeywords => keywords.ToArray();
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        private float startTime = float.NegativeInfinity;
        public AudioClip clip;

        /// <summary>
        /// A played clip holds for its length of frame time.
        /// </summary>
        public bool isPlaying => clip != null && Time.time - startTime < clip.length;

        public void Play()
        {
            startTime = Time.time;
            Console.WriteLine("music plays " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound plays " + oneShot.name);
    }
}
