/*
 * Plays an effect's animation once, then destroys the whole hierarchy it belongs to. Start gets
 * the Animator and runs a coroutine that waits on the nested yield instruction. That instruction
 * records the layer-0 state at construction and waits until the state changes or finishes one
 * play.
 */
using UnityEngine;
using System.Collections;

public class AnimEffectDestroy : MonoBehaviour {

    Animator _myAnimator;

    private void Start()
    {
        _myAnimator = this.GetComponent<Animator>();
        StartCoroutine(AnimFinishDestroy());
    }

    // アニメが終了したら親を消す
    private IEnumerator AnimFinishDestroy()
    {
        yield return new WaitForAnimation(_myAnimator, 0);
        // Destroys the root object rather than this one, so every object in the effect's hierarchy
        // goes with it.
        Destroy(this.gameObject.transform.root.gameObject);
    }



    public class WaitForAnimation : CustomYieldInstruction
    {
        /// <summary>アニメーター</summary>
        private Animator m_animator;
        /// <summary>終了を待つアニメのステート</summary>
        private int m_lastStateHash;
        /// <summary>アニメのレイヤー番号</summary>
        private int m_layerNo;

        public WaitForAnimation(Animator animator, int layerNo)
        {
            // The state playing at construction time is the one that gets waited on.
            Init(animator, layerNo, animator.GetCurrentAnimatorStateInfo(layerNo).fullPathHash);
        }

        private void Init(Animator animator, int layerNo, int hash)
        {
            m_layerNo = layerNo;
            m_animator = animator;
            m_lastStateHash = hash;
        }

        public override bool keepWaiting
        {
            get
            {
                var nowState = m_animator.GetCurrentAnimatorStateInfo(m_layerNo);
                // Waiting ends on a state change or when normalizedTime reaches 1, so a looping
                // state also ends after its first loop.
                return nowState.fullPathHash == m_lastStateHash && nowState.normalizedTime < 1f;
            }
        }
    }
}
