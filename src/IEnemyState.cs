public interface IEnemyState
{
    void ToAlertState();
    void ToAttackState();
    void ToChaseState();
    void ToEnterGuardedRoom();
    void ToFlee();
    void ToGuardState();
    void ToPatrolState();
    void ToSearchTarget();
    void UpdateState();
}
