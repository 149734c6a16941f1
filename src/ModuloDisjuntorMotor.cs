public class ModuloDisjuntorMotor : ModuloBase
{
}
