public class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage
{
}
