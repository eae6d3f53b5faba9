/*
 * Pairs a name with a UI Image, and Unity can serialize the pair as one field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Models
{
    [Serializable]
    public class IconElement
    {
        public String name;
        public Image icon;
    }
}
