/*
 * Loading contract that returns TLoader handles, either synchronously or asynchronously with a
 * completion callback, plus an IEnumerator update method.
 */
using System;
using System.Collections.Generic;

public interface IAssetLoader
{
    void Init();

    TLoader LoadAssetSync(string bundleName, string assetName);
    TLoader LoadAssetSync(string bundleName, string assetName, Type ty);

    TLoader LoadObjAsync(string bundleName, string assetName, Type ty, Action<TLoader> del);

    System.Collections.IEnumerator LoadAsyncUpdate();
}
