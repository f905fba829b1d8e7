/*
 * Pairs a level object with its active objects and their positions and scales; the constructor
 * sets only the first two, leaving both vector arrays null.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class GameObjectInLevels
{
    public GameObject level;
    public GameObject[] activeObjects;
    public Vector3[] positions;
    public Vector3[] scales;

    public GameObjectInLevels(GameObject levelObject, GameObject[] objects)
    {
        level = levelObject;
        activeObjects = objects;
    }
}
public class ListGameObject : MonoBehaviour
{
}
