using System.Collections.Generic;
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// The icons of the game by name. The art is not shipped, so each name gets one blank
    /// placeholder sprite of that name.
    /// </summary>
    public class SpritesDatabase : MonoBehaviour
    {
        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string spriteName)
        {
            if (!_sprites.TryGetValue(spriteName, out var sprite))
                _sprites[spriteName] = sprite = new Sprite { name = spriteName };
            return sprite;
        }
    }
}
