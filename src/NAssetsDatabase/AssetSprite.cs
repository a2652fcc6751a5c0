using System;
using Autofac;
using Newtonsoft.Json;
using UICommon.ResourcesLoader;
using UnityEngine;

namespace NAssetsDatabase
{
    public enum Category
    {
        Image,
    }

    /// <summary>
    /// A reference to a sprite in a skin pack: the pack is a bundle under the runtime root and Asset
    /// names the sprite in it.
    /// </summary>
    public class AssetSprite
    {
        private GameObject _target;
        private Action _applied;
        private Action _cleared;

        public string PackIdentifier { get; set; }

        public string Asset { get; set; }

        public Category Category { get; set; }

        [JsonIgnore]
        public Sprite Sprite { get; private set; }

        /// <summary>
        /// Binds the reference to the object it is for; applied runs after a sprite is applied,
        /// cleared (where given) after an empty reference is.
        /// </summary>
        public void SetApplyCallback(GameObject target, Action applied, Action cleared)
        {
            _target = target;
            _applied = applied;
            _cleared = cleared;
        }

        /// <summary>
        /// Takes the reference's pack, asset and category and loads its sprite; nothing happens once
        /// the bound object is destroyed.
        /// </summary>
        public void Apply(AssetSprite reference)
        {
            if (_target == null) return;
            PackIdentifier = reference.PackIdentifier;
            Asset = reference.Asset;
            Category = reference.Category;
            if (string.IsNullOrEmpty(PackIdentifier) || string.IsNullOrEmpty(Asset))
            {
                Sprite = null;
                _cleared?.Invoke();
                return;
            }

            var loader = DependencyInjection.Container.Resolve<IRuntimeResourceLoader>();
            loader.LoadSync<Sprite>(PackIdentifier, Asset, sprite => Sprite = sprite);
            _applied?.Invoke();
        }
    }
}
