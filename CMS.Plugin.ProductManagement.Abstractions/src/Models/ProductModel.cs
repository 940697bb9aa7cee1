/*
 * Product record passed between the provider and the hooks, carrying an id, name, model, short
 * number, identification code and remark. It extends ExtensibleObject so extra properties can be
 * attached, and each Design attribute pairs a field with two label strings. The default provider
 * compares Id, Name, Model and IdentificationCode by exact equality.
 */
using System;
using SYC.Flow.Kernel;
using Volo.Abp.ObjectExtending;

namespace CMS.Plugin.ProductManagement.Abstractions.Models
{
    public class ProductModel : ExtensibleObject
    {
        public Guid Id { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        [Design("产品名称", "产品名称")]
        public string Name { get; set; }

        /// <summary>
        /// 产品型号
        /// </summary>
        [Design("产品型号", "产品型号")]
        public string Model { get; set; }

        /// <summary>
        /// 产品简号
        /// </summary>
        [Design("产品简号", "产品简号")]
        public string ShortNumber { get; set; }

        /// <summary>
        /// 产品识别码
        /// </summary>
        [Design("产品识别码", "产品识别码")]
        public string IdentificationCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Design("备注", "产品备注")]
        public string Remark { get; set; }
    }
}
