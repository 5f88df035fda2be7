/*
 * Keeps one list of pooled GameObjects and one search-start index per OBJECT_TYPE, shared through
 * a single static instance. Objects enter a list through setObject; getObject then hands back one
 * whose MemoryPoolObject reports isUse false, and resetObjectList marks every entry unused again.
 * removeObject destroys entries through the main game and drops them from the list. Every pooled
 * object must carry a MemoryPoolObject component, since the reset and lookup paths read it
 * directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;

public class ObjectPoolManager
{
    public enum OBJECT_TYPE
    {
        RAIL,
        TILE,
        COIN,
        TRAIN_DUST,
        TRAIN_EFFECT,
        PVP_TICKET,
    };
    
    /// <summary>
    /// Every enum value gets an empty list and a zero index in the constructor, so lookups by type
    /// never miss a key.
    /// </summary>
    private Dictionary<OBJECT_TYPE, List<GameObject>> _objectPoolDic = new Dictionary<OBJECT_TYPE, List<GameObject>>();
    private Dictionary<OBJECT_TYPE, int> _objectIndexDic = new Dictionary<OBJECT_TYPE, int>();
    
    public ObjectPoolManager()
    {
        _objectPoolDic[OBJECT_TYPE.RAIL] = new List<GameObject>();
        _objectPoolDic[OBJECT_TYPE.TILE] = new List<GameObject>();
        _objectPoolDic[OBJECT_TYPE.COIN] = new List<GameObject>();
        _objectPoolDic[OBJECT_TYPE.TRAIN_DUST] = new List<GameObject>();
        _objectPoolDic[OBJECT_TYPE.TRAIN_EFFECT] = new List<GameObject>();
        _objectPoolDic[OBJECT_TYPE.PVP_TICKET] = new List<GameObject>();

        _objectIndexDic[OBJECT_TYPE.RAIL] = 0;
        _objectIndexDic[OBJECT_TYPE.TILE] = 0;
        _objectIndexDic[OBJECT_TYPE.COIN] = 0;
        _objectIndexDic[OBJECT_TYPE.TRAIN_DUST] = 0;
        _objectIndexDic[OBJECT_TYPE.TRAIN_EFFECT] = 0;
        _objectIndexDic[OBJECT_TYPE.PVP_TICKET] = 0;
    }

    /// <summary>
    /// Created eagerly, so the null branch in getInstance only runs if this field is cleared.
    /// </summary>
    static private ObjectPoolManager _objectPoolManager = new ObjectPoolManager();
    static public ObjectPoolManager getInstance() 
    {
        if (_objectPoolManager == null) 
        {
            _objectPoolManager = new ObjectPoolManager();
        }

        return _objectPoolManager;
    }
    
    public void setObject(OBJECT_TYPE type, GameObject obj) {
        _objectPoolDic[type].Add(obj);
    }
    
    public void resetObjectList(OBJECT_TYPE type) {
        for(int i = 0; i < _objectPoolDic[type].Count; i++) {
            if(_objectPoolDic[type][i].GetComponent<MemoryPoolObject>().isUse) {
                _objectPoolDic[type][i].GetComponent<MemoryPoolObject>().setUse(false);
            }
        }
        _objectIndexDic[type] = 0;
    }
    
    public List<GameObject> getObjectList(OBJECT_TYPE type) {
        return _objectPoolDic[type];
    }
    
    /// <summary>
    /// An empty list skips the loop and returns null, so the modulo never divides by zero. Example:
    /// count 4 and stored index 2 check slots 2, 3, 0, 1. A free slot 3 stores 0, while any other
    /// slot stores itself, so the next call starts there.
    /// </summary>
    public GameObject getObject(OBJECT_TYPE type) {
        int count = _objectPoolDic[type].Count;
        int index = _objectIndexDic[type];
        
        for(int n = 0; n < count; n++) {
            int i = (index + n) % count;
            if(!_objectPoolDic[type][i].GetComponent<MemoryPoolObject>().isUse) {
                if(i == count-1) {
                    _objectIndexDic[type] = 0;
                } else {
                    _objectIndexDic[type] = i;
                }
                return _objectPoolDic[type][i];
            }
        }
        return null;
    }
    
    public void removeObject(OBJECT_TYPE type) {
        removeObject(type, _objectPoolDic[type].Count);
    }
    
    /// <summary>
    /// Destroys the first count entries from back to front so that RemoveAt never shifts an index
    /// still to be visited. count must not exceed the list size.
    /// </summary>
    public void removeObject(OBJECT_TYPE type, int count) {
        for(int i = count-1; i >= 0; i--) {
            GameData.getInstance().getMainGame().destoryObject(_objectPoolDic[type][i]);
            _objectPoolDic[type].RemoveAt(i);      
        }
        _objectIndexDic[type] = 0;
    }
}
