public class AlchemistLogicCollision : LogicCollision
{
}
