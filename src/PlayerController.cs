using UnityEngine;

// Две анимированные половины игрока
public class PlayerController : MonoBehaviour
{
    public Animator topPart;
    public Animator bottomPart;
}
