/*
 * Builds a ModelFile for a path, with the caller naming the model type.
 */
namespace PellaRa.LineGene.Models
{
    public static class ModelFileHelper
    {
        public static ModelFile<T> CreateModelFile<T>(string path)
        {
            return new ModelFile<T>(path);
        }
    }
}
