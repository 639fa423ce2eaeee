/*
 * Runs a two-step startup load. It asks GameDirector for configurations and waits until
 * OnStepComplete bumps the step counter. It then requests metadata and waits for the next bump.
 * progress is set to step over two after each. NextStep re-requests metadata when called at step
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingViewController : MonoBehaviour, ILoadingStep{

    private int currentLoadingStep;
    public float progress;
    private int LoadingSteps=2;

	void Start () {
        StartCoroutine(InitiateLoading());
    }

    void GetConfigurations(ILoadingStep callback)
    {
        GameDirector.instance.LoadConfigurations(callback);
    }

    IEnumerator InitiateLoading()
    {
        GetConfigurations(this);

        while (currentLoadingStep == 0)
        {
            yield return null;
        }
        // Gives 0.5 after configurations and 1 after metadata.
        progress = (float)currentLoadingStep / LoadingSteps;
        LoadMetaData(this);

        while (currentLoadingStep == 1)
        {
            yield return null;
        }
        progress = (float)currentLoadingStep / LoadingSteps;
        yield return null;
    }

    public void NextStep()
    {
        if(currentLoadingStep == 0)
        {
        }else if (currentLoadingStep == 1)
        {
            LoadMetaData(this);
        }

        progress = (float)currentLoadingStep / LoadingSteps;

    }

    public void OnStepComplete()
    {
        currentLoadingStep++;
    }

    private void LoadMetaData(ILoadingStep callback)
    {
        GameDirector.instance.LoadMetaData(callback);
    }

}
