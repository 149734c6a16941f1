public class ModuloFimCurso : ModuloBase
{
}
