/*
 * Holds a token shop module field and an item prefab reference; its Start and Update bodies are
 * empty.
 */
using UnityDI;
using UnityEngine;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;

public class TokenShop : MonoBehaviour
{
    [Dependency]
    private TokenShopModule _tokenShopModule;
    [SerializeField] private GameObject _itemPrefab;
    
    void Start()
    {
    }
    
    void Update()
    {
    }
}
