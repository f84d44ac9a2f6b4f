/*
 * Caches one Material per shader name: the first Get for a name creates it from Shader.Find, and
 * later calls return that same instance. Dispose destroys every cached material through
 * GraphicsUtils and then empties the cache, so materials handed out earlier must not be used after
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // A missing shader throws before anything is cached, so a later call with the same
                // name searches again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                var mat = new Material(shader);
                // Keeps only the text after the last slash, so "Hidden/Post FX/Bloom" becomes
                // "PostFX - Bloom". With no slash, LastIndexOf returns -1 and the whole name is
                // kept.
                mat.name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1));
                mat.hideFlags = HideFlags.DontSave;
                material = mat;
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials.Values)
                GraphicsUtils.Destroy(material);

            m_Materials.Clear();
        }
    }
}
