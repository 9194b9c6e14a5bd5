/// <summary>
/// When the item is added, puts its whole hierarchy on the Enemy layer, then continues with the
/// base handling.
/// </summary>
public class Obstacle : GameItem
{
    public override void OnGameItemAdded()
    {
        gameObject.SetLayerRecursively("Enemy");

        base.OnGameItemAdded();
    }
}
