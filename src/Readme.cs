/*
 * Holds an icon, a title and subtitle, and a list of text sections, each with a heading and
 * optional link text and url.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public string titlesub;
    public Section[] sections;
    public bool loadedLayout;
    
    public float iconMaxWidth = 128f;
    
    /// <summary>
    /// Serializable lets Unity save and edit Section entries inside the sections array.
    /// </summary>
    [Serializable]
    public class Section
    {
       
        public string heading;
        public string text;
        public string linkText;
        public string url;
    }
}
