/*
 * Shows one sprite-sheet child per character state by enabling the child mapped to currentState
 * and disabling the rest. Awake builds the state-to-animator map once and starts in Walk. OnEnable
 * resets to Walk whenever the object comes back. ChangeState is the only public way to switch, and
 * Die is sticky until the next enable. Turning a child on runs its own OnEnable, which rewinds it
 * to frame 0, so each state change restarts that state's animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CharacterAnimator : MonoBehaviour
{
    public CharacterState currentState;
    public List<State_unit> state_sprites;
    private Dictionary<CharacterState, SpriteSheetAnimator_SSS> stateToGameObjectMap;
    public UnityEvent attack_end;
    public bool is_inite;

    private void Awake()
    {
        // The map is built only once, so repeated Awake-style setup does not add duplicates.
        // Dictionary.Add throws if two State_unit entries share a state.
        if (stateToGameObjectMap == null)
        {
            stateToGameObjectMap = new Dictionary<CharacterState, SpriteSheetAnimator_SSS>();

            foreach (var item in state_sprites)
            {
                stateToGameObjectMap.Add(item.state_name, item.state_sprite);
            }

            // 初始化所有状态为非激活状态
            foreach (var animator in stateToGameObjectMap.Values)
            {
                // A failure while hiding one animator is logged with its name so the loop
                // continues to the rest.
                try
                {
                    animator.gameObject.SetActive(false);
                }
                catch
                {
                    Debug.Log(animator.name);
                }
            }
        }

        currentState = CharacterState.Walk;
        UpdateCharacterState();
        is_inite = true;
    }
    private void OnEnable() {
        // Runs only after Awake has built the map. Each re-enable then hides everything and
        // restarts in Walk.
        if (!is_inite) {
            return;
        }
        foreach (var item in stateToGameObjectMap.Values)
        {
            item.gameObject.SetActive(false);
        }

        currentState = CharacterState.Walk;
        UpdateCharacterState();
    }

    public void ChangeState(CharacterState newState)
    {
        // Asking for the current state does nothing, so a playing animation is not restarted. Once
        // in Die, every request is refused until OnEnable resets to Walk.
        if (currentState != newState && currentState != CharacterState.Die)
        {
            currentState = newState;
            UpdateCharacterState();
        }
    }

    private void UpdateCharacterState()
    {
        foreach (var kvp in stateToGameObjectMap)
        {
            // A state with no entry in the map leaves every child hidden.
            kvp.Value.gameObject.SetActive(kvp.Key == currentState);
        }
    }

    public void Playe_Hit()
    {
        // Flashes the active state's sheet. A currentState missing from the map makes the
        // dictionary lookup throw.
        stateToGameObjectMap[currentState].OnHit();
    }
}
[System.Serializable]
public class State_unit
{
    public SpriteSheetAnimator_SSS state_sprite;
    public CharacterState state_name;
}
