/*
 * Holds an inspector-set array of marketplace items for other code to read.
 */
using UnityEngine;

public class ValidMarketplaceItems : MonoBehaviour
{
    public EMarketplaceItem[] m_validItemsArray;
}
