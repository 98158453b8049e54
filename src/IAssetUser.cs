/*
 * Contract for objects that keep a TLoader list and expose DisposeUsedAsset.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IAssetUser
{
    List<TLoader> AssetLoaderList { get; set; }
    void DisposeUsedAsset();
}
