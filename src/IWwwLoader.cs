/*
 * Declares a texture loader that takes a URL; the Texture2D comes back through the callback, not
 * as a return value.
 */
using System;
using UnityEngine;

public interface IWwwLoader
{
    void LoadTexture(string url, Action<Texture2D> callback);
}
