using System;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    /// <summary>
    /// <para>Связь документа в СЭД "Криптопро-Архив" с вариантом 
    /// рассмотрения документооборота</para>
    /// </summary>
    public class DocFlow   
    {
        /// <summary>
        /// Идентификатор строки в таблице
        /// </summary>
        public long Id { set; get; }

        /// <summary>
        /// Идентификатор варианта рассмотрения документооборота
        /// </summary>
        public long DocFlowId { set; get; }

        /// <summary>
        /// Идентификатор документа в СЭД "КриптоПро-Архив"
        /// </summary>
        public Guid CpArchDocId { set; get; }


        /// <summary>
        /// Идентификатор ( тип "long" ) 
        /// файла в бинарном хранилище для 
        /// документа в СЭД "КриптоПро-Архив"
        /// </summary>
        public long MediaId { set; get; }
    }
}
