<?xml version="1.0" encoding="utf-8"?>
<!-- Plan report of PlanReport.GeneratePlanReport: turns <Report> into word/document.xml of planreport.docx.
     Report/Setting lists the chosen pages (PlanReportPage names); a page is written only when chosen. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:w="http://schemas.openxmlformats.org/wordprocessingml/2006/main">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/Report">
    <w:document>
      <w:body>
        <xsl:if test="Setting/PlanCharts">
          <w:p><w:r><w:t>理财规划报告</w:t></w:r></w:p>
          <w:p><w:r><w:t><xsl:value-of select="concat(Client/ClientName, '  ', Date)"/></w:t></w:r></w:p>
        </xsl:if>
        <xsl:if test="Setting/BasicInformation">
          <xsl:call-template name="table"><xsl:with-param name="title">基本信息</xsl:with-param><xsl:with-param name="items" select="Client/*"/></xsl:call-template>
        </xsl:if>
        <xsl:if test="Setting/AssetEvaluation">
          <xsl:call-template name="table"><xsl:with-param name="title">财务诊断</xsl:with-param><xsl:with-param name="items" select="Totals/*"/></xsl:call-template>
        </xsl:if>
        <xsl:if test="Setting/Planning">
          <w:p><w:r><w:t>规划方案</w:t></w:r></w:p>
          <xsl:if test="Plans/Plan">
          <w:tbl>
            <w:tblPr><w:tblW w:w="0" w:type="auto"/></w:tblPr>
            <w:tblGrid><w:gridCol w:w="3000"/><w:gridCol w:w="1500"/><w:gridCol w:w="1500"/></w:tblGrid>
            <xsl:for-each select="Plans/Plan">
              <w:tr>
                <w:tc><w:p><w:r><w:t><xsl:value-of select="PlanName"/></w:t></w:r></w:p></w:tc>
                <w:tc><w:p><w:r><w:t><xsl:value-of select="PlanGroupId"/></w:t></w:r></w:p></w:tc>
                <w:tc><w:p><w:r><w:t><xsl:value-of select="Priority"/></w:t></w:r></w:p></w:tc>
              </w:tr>
            </xsl:for-each>
          </w:tbl>
          </xsl:if>
        </xsl:if>
        <xsl:if test="Setting/FinancialParam">
          <xsl:call-template name="table"><xsl:with-param name="title">理财参数</xsl:with-param><xsl:with-param name="items" select="FinancialParam//*[not(*)]"/></xsl:call-template>
        </xsl:if>
        <xsl:if test="Setting/CashFlowTable">
          <w:p><w:r><w:t>现金流量表</w:t></w:r></w:p>
          <w:tbl>
            <w:tblPr><w:tblW w:w="0" w:type="auto"/></w:tblPr>
            <w:tblGrid><w:gridCol w:w="1500"/><w:gridCol w:w="1500"/><w:gridCol w:w="1500"/><w:gridCol w:w="1500"/></w:tblGrid>
            <w:tr>
              <w:tc><w:p><w:r><w:t>年龄</w:t></w:r></w:p></w:tc>
              <w:tc><w:p><w:r><w:t>现金流</w:t></w:r></w:p></w:tc>
              <w:tc><w:p><w:r><w:t>总资产</w:t></w:r></w:p></w:tc>
              <w:tc><w:p><w:r><w:t>净资产</w:t></w:r></w:p></w:tc>
            </w:tr>
            <xsl:for-each select="CashFlow/Row">
              <w:tr>
                <xsl:for-each select="Age|Cash|TNA|NAV">
                  <w:tc><w:p><w:r><w:t><xsl:value-of select="."/></w:t></w:r></w:p></w:tc>
                </xsl:for-each>
              </w:tr>
            </xsl:for-each>
          </w:tbl>
        </xsl:if>
        <xsl:if test="Setting/Summary">
          <w:p><w:r><w:t>总结</w:t></w:r></w:p>
          <w:p><w:r><w:t><xsl:value-of select="Comment/PlanComment"/></w:t></w:r></w:p>
        </xsl:if>
        <xsl:if test="Setting/Disclaimers">
          <w:p><w:r><w:t>免责声明</w:t></w:r></w:p>
          <w:p><w:r><w:t>本报告依据客户提供的资料和假设的参数计算，仅供参考，不构成投资建议。</w:t></w:r></w:p>
        </xsl:if>
      </w:body>
    </w:document>
  </xsl:template>
  <xsl:template name="table">
    <xsl:param name="title"/>
    <xsl:param name="items"/>
    <w:p><w:r><w:t><xsl:value-of select="$title"/></w:t></w:r></w:p>
    <xsl:if test="$items">
    <w:tbl>
      <w:tblPr><w:tblW w:w="0" w:type="auto"/></w:tblPr>
      <w:tblGrid><w:gridCol w:w="3000"/><w:gridCol w:w="3000"/></w:tblGrid>
      <xsl:for-each select="$items">
        <w:tr>
          <w:tc><w:p><w:r><w:t><xsl:value-of select="local-name()"/></w:t></w:r></w:p></w:tc>
          <w:tc><w:p><w:r><w:t><xsl:value-of select="."/></w:t></w:r></w:p></w:tc>
        </w:tr>
      </xsl:for-each>
    </w:tbl>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
