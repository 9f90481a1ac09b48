<?xml version="1.0" encoding="utf-8"?>
<!-- Family wealth diagnosis report of PlanReport.DiagnosisReport: turns <Report> into word/document.xml of assetevaluation.docx. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:w="http://schemas.openxmlformats.org/wordprocessingml/2006/main">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/Report">
    <w:document>
      <w:body>
        <w:p><w:r><w:t>家庭财富诊断报告</w:t></w:r></w:p>
        <w:p><w:r><w:t><xsl:value-of select="concat(Client/ClientName, '  ', Date)"/></w:t></w:r></w:p>
        <xsl:call-template name="table"><xsl:with-param name="title">资产负债</xsl:with-param><xsl:with-param name="items" select="Totals/*"/></xsl:call-template>
        <xsl:call-template name="table"><xsl:with-param name="title">资产</xsl:with-param><xsl:with-param name="items" select="Asset/*"/></xsl:call-template>
        <xsl:call-template name="table"><xsl:with-param name="title">负债</xsl:with-param><xsl:with-param name="items" select="Liability/*"/></xsl:call-template>
        <xsl:call-template name="table"><xsl:with-param name="title">收入</xsl:with-param><xsl:with-param name="items" select="Income/*"/></xsl:call-template>
        <xsl:call-template name="table"><xsl:with-param name="title">支出</xsl:with-param><xsl:with-param name="items" select="Outcome/*"/></xsl:call-template>
        <w:p><w:r><w:t>诊断意见</w:t></w:r></w:p>
        <xsl:for-each select="Comment/AssetComment//*[not(*)]">
          <w:p><w:r><w:t><xsl:value-of select="."/></w:t></w:r></w:p>
        </xsl:for-each>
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
