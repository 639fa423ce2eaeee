/*
 * Declares a single OnStepComplete method that every implementing loading step must provide.
 */
using UnityEngine;

public interface ILoadingStep {
    void OnStepComplete();

}
