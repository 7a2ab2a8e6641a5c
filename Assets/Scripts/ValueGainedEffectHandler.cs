/*
 * Flies a gain effect from where it spawned toward a UI element. After a delay, each frame it
 * projects the UI target through the first UI camera into screen space. It then casts a ray from
 * the main camera and takes the point at the camera's distance as the goal. Each axis is eased
 * with a cubic ease-in from the starting position, and when the flight ends it notifies the death
 * match or time attack context and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ValueGainedEffectHandler : MonoBehaviour {

    public Transform _trailRoot = null;

    void Awake()
    {
        // On anything other than high quality, the trail objects are switched off.
        if ( null != _trailRoot && false == TorchQualitySetting.Instance.IsHighQuality() ) {
            _trailRoot.gameObject.SetActiveRecursively(false);
        }
    }

    public void SetUITarget(Transform uiCtrl, float duration, float delay)
    {
        StartCoroutine(UpdateTrail(uiCtrl, duration, delay));
    }


    private IEnumerator UpdateTrail(Transform targetCtrl, float duration, float delay)
    {
        yield return new WaitForSeconds(delay);

        float accumTime = 0f;
        float lookAtDist = 0f;
        Vector3 screenPos = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        Vector3 currPos = Vector3.zero;

        Vector3 initialPos = transform.position;

        // 지형 무시하고 multiLayer로 체크해야 하므로 camera의 distanceFromCamera를 가져온다. 
        IsometricCameraController camController = Camera.mainCamera.GetComponent<IsometricCameraController>();
        if( null != camController ) { 
            // Without the camera controller, lookAtDist stays 0, so the goal becomes the ray's
            // origin at the camera.
            lookAtDist = camController.distance; 
        }

        while(accumTime <= duration) {
            screenPos = UIManager.instance.uiCameras[0].camera.WorldToScreenPoint(targetCtrl.position); 
            Ray ray = Camera.mainCamera.ScreenPointToRay(screenPos);
            targetPos = ray.GetPoint(lookAtDist);

            float ratio = Mathf.Min(1f, (accumTime / duration));
            currPos.x = TorchEaseFunctions.easeInCubic(initialPos.x, targetPos.x, ratio);
            currPos.y = TorchEaseFunctions.easeInCubic(initialPos.y, targetPos.y, ratio);
            currPos.z = TorchEaseFunctions.easeInCubic(initialPos.z, targetPos.z, ratio);
            transform.position = currPos;
            yield return null;
            // Time is added after the yield, so the final frame can come just before a ratio of 1
            // and leave the effect slightly short of the goal.
            accumTime += Time.deltaTime;
        }

        // The game mode decides which context gets the completion callback.
        if (JDConfig.Instance.IsPVP_JuggernautMode()) {
            DeathMatchContext.Instance.OnFinishMyScoreGainEffect();
        }
        else
        {
            TimeAttackContext.Instance.OnFinishTimeGainEffect();
        }
        Destroy(transform.gameObject, 0f);
    }
}
