/*
 * Scrolls this object upward at speed units per second and loads the menu scene once its local y
 * passes 2400.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Credits : MonoBehaviour
{
    public float speed;
    private Transform cachedTransform;
    private Vector3 direction;

    void Start()
    {
        cachedTransform = this.gameObject.transform;
        direction = new Vector3(0, 1, 0);
    }

    void Update()
    {
        cachedTransform.Translate(direction * Time.deltaTime * speed);
        if(cachedTransform.localPosition.y > 2400){
            SceneManager.LoadScene("menu");
        }
    }
}
