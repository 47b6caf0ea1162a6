/*
 * Adds nothing to its animator state, because it overrides none of the callbacks.
 */
using UnityEngine;

public class GuaranaChargeAlert : StateMachineBehaviour
{
}
