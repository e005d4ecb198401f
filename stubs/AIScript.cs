// Stand-in for AIScript, the enemy vehicle's driving component, which is not among the project's
// files: EnemyHealthManager only switches it off, so it is an empty behaviour.
using UnityEngine;

public class AIScript : MonoBehaviour { }
