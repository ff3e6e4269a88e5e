/*
 * Enemy state object bound to one EnemyStatePattern. Only ToAlertState has a body, which sets the
 * enemy's currentState to the enemy's patrolState. The other transitions and UpdateState have
 * empty bodies.
 */
using UnityEngine;

public class PatrolState : IEnemyState

{
    private readonly EnemyStatePattern _enemy;

    public PatrolState(EnemyStatePattern enemyStatePattern)
    {
        _enemy = enemyStatePattern;
    }

    public void ToAlertState()
    {
        _enemy.currentState = _enemy.patrolState;
    }

    public void ToAttackState()
    {
    }

    public void ToChaseState()
    {
    }

    public void ToEnterGuardedRoom()
    {
    }

    public void ToFlee()
    {
    }

    public void ToGuardState()
    {
    }

    public void ToPatrolState()
    {
    }

    public void ToSearchTarget()
    {
    }

    public void UpdateState()
    {
    }
}
