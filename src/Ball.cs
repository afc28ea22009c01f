using UnityEngine;

/// <summary>
/// The ball's script: hands each collision and trigger entry to the scene's Container.
/// </summary>
public class Ball : MonoBehaviour
{
    void OnCollisionEnter(Collision col)
    {
        FindObjectOfType<Container>().BallCollision(col);
    }

    void OnTriggerEnter(Collider col)
    {
        FindObjectOfType<Container>().BallTrigger(col);
    }
}
