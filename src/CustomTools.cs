using System.Collections.Generic;
using UnityEngine;

public enum TypeOfResizeWidget { BaseOnWidth, BaseOnHeight }

/// <summary>
/// Builds and restyles the rows of stars and slots in the map's panels.
/// </summary>
public static class CustomTools
{
    /// <summary>
    /// Makes count square copies of prefab side by side under parent. BaseOnWidth shares the
    /// parent's width among them, less the padding between them; BaseOnHeight uses its height.
    /// </summary>
    public static List<GameObject> SetGrid(GameObject parent, GameObject prefab, int count, TypeOfResizeWidget resize, int padding)
    {
        List<GameObject> elements = new List<GameObject>();
        UIWidget parentWidget = parent.GetComponent<UIWidget>();

        for (int i = 0; i < count; i++)
        {
            int size = resize == TypeOfResizeWidget.BaseOnWidth ? (parentWidget.width - padding * (count - 1)) / count : parentWidget.height;
            // Made at the root, so that it wakes at once even under a closed window, then moved.
            GameObject element = Object.Instantiate(prefab, null);
            element.transform.SetParent(parent.transform);
            element.name = prefab.name + i;
            UIWidget widget = element.GetComponent<UIWidget>();
            widget.width = size;
            widget.height = size;
            element.transform.localPosition = new Vector3(i * (size + padding), 0, 0);
            elements.Add(element);
        }

        return elements;
    }

    public static void ToggleGridElements(List<GameObject> elements, int count)
    {
        for (int i = 0; i < elements.Count; i++)
            elements[i].SetActive(i < count);
    }

    public static void SetStarsSprite(List<GameObject> stars, int level)
    {
        for (int i = 0; i < stars.Count; i++)
            stars[i].GetComponent<MapWorkplaceStar>().ToggleWorkplaceStar(i < level);
    }

    public static void ChangeGridElementSprite(List<GameObject> elements, Sprite sprite, int count)
    {
        for (int i = 0; i < count && i < elements.Count; i++)
            elements[i].GetComponent<UI2DSprite>().sprite2D = sprite;
    }

    public static void DestroyGridElements(List<GameObject> elements)
    {
        foreach (GameObject element in elements)
            Object.Destroy(element);

        elements.Clear();
    }
}
