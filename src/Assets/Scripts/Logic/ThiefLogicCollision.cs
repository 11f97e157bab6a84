public class ThiefLogicCollision : LogicCollision
{
}
