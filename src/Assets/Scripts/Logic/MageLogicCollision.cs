public class MageLogicCollision : LogicCollision
{
}
