/*
 * Places, turns and stretches an aiming arrow on request, and hides it by parking it far away
 * instead of deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arrow : MonoBehaviour
{
    [SerializeField]
    private GameObject arrowBody;

    private Vector3 hidePosition = new Vector3(9999, 9999, 9999);

    public void DrawArrow(Vector3 position, Quaternion rotation, float size)
    {
        gameObject.SetActive(true);
        transform.position = position;
        transform.rotation = rotation;
        // Body length is size minus one along local Y, so size 15 gives a Y scale of 14.
        arrowBody.transform.localScale = new Vector3(1, size - 1, 1);
    }

    public void HideArrow()
    {
        transform.position = hidePosition;
    }
}
