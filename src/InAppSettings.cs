/*
 * Lists purchasable product entries in an editable asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppSettings : ScriptableObject
{

    #region Public Region

    public List<InAppProductData> InAppProductDataList;

    #endregion Public Region
}
