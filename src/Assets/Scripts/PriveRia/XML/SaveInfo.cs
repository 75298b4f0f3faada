/*
 * Plain serializable container of text and button flags and a default color, with the text default
 * on.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace PriveRia
{
    [Serializable]
    public class SaveInfo
    {
        public bool active_Text;
        public bool btn_Active;
        public bool default_Text = true;
        public Color default_Color = new Color(255,255,255,0);
    }
}
